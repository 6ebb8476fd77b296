/*
 * Rebuilds the key and version from an encrypted string by running Decrypt in the constructor.
 */
namespace TELTATRO.LiveHelpKeyKit
{
    public class LiveHelpOutputDecryptedId : LiveHelpOutputId
    {
        public LiveHelpOutputDecryptedId(string data)
        {
            this.mEncoded = data;
            this.Decrypt();
        }
    }
}
