/*
 * Decrypts a topic identifier in its constructor and exposes its topic and title alongside the
 * inherited key and version; Title stays null if no title line was stored.
 */
namespace TELTATRO.LiveHelpKeyKit
{
    public class LiveHelpTopicDecryptedId : LiveHelpTopicId
    {
        public string Topic { get { return this.mTopic; } }
        public string Title { get { return this.mTitle; } }

        public LiveHelpTopicDecryptedId(string data)
        {
            this.mEncoded = data;
            this.Decrypt();
        }
    }
}
