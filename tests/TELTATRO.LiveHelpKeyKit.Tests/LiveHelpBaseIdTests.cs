/*
 * Checks that generating a key pair through two Url file paths writes RSAKeyValue documents that
 * share one modulus, while only the private one holds the private exponent D.
 */
using System.IO;
using System.Xml;
using TELTATRO.CoreKit;
using Xunit;

namespace TELTATRO.LiveHelpKeyKit.Tests
{
    public class LiveHelpBaseIdTests
    {
        [Fact]
        public void GenerateKeyFilesWritesMatchingPublicAndPrivateKeys()
        {
            // A random folder under the temp path keeps runs from sharing files, and the finally
            // block deletes it with its contents even when an assertion fails.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                string publicFile = Path.Combine(folder, "Public.xml");
                string privateFile = Path.Combine(folder, "Private.xml");

                LiveHelpBaseId.GenerateKeyFiles(new Url(publicFile), new Url(privateFile));

                XmlDocument publicKey = new XmlDocument();
                publicKey.Load(publicFile);
                XmlDocument privateKey = new XmlDocument();
                privateKey.Load(privateFile);
                Assert.Equal("RSAKeyValue", publicKey.DocumentElement.Name);
                Assert.Equal("RSAKeyValue", privateKey.DocumentElement.Name);
                // A shared modulus shows both files belong to the same pair.
                Assert.Equal(privateKey.DocumentElement["Modulus"].InnerText, publicKey.DocumentElement["Modulus"].InnerText);
                Assert.NotNull(privateKey.DocumentElement["D"]);
                Assert.Null(publicKey.DocumentElement["D"]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
