/*
 * Sets the key, version, topic and title, then encrypts them at once; a null title is left out of
 * the payload.
 */
namespace TELTATRO.LiveHelpKeyKit
{
	public class LiveHelpTopicEncryptedId: LiveHelpTopicId
	{
		public LiveHelpTopicEncryptedId(string key, string version, string topic, string title)
		{
			this.mKey = key;
			this.mVersion = version;
			this.mTopic = topic;
			this.mTitle = title;

			this.Encrypt();
		}
	}
}
