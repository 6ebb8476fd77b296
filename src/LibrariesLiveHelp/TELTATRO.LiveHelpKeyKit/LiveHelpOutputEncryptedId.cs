/*
 * Encrypts a key and version at construction; the result is read through Encoded.
 */
namespace TELTATRO.LiveHelpKeyKit
{
    public class LiveHelpOutputEncryptedId : LiveHelpOutputId
    {
        public LiveHelpOutputEncryptedId(string key, string version)
        {
            this.mKey = key;
            this.mVersion = version;
            this.Encrypt();
        }
    }
}
