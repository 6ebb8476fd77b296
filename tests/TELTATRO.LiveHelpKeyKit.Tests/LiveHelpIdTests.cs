/*
 * Round-trips topic and output ids through their Encoded text, checking each field comes back
 * unchanged and that altering one character makes decoding throw rather than yield values.
 */
using System;
using System.Security.Cryptography;
using Xunit;

namespace TELTATRO.LiveHelpKeyKit.Tests
{
    public class LiveHelpIdTests
    {
        [Fact]
        public void TopicIdWithLongTitleComesBackFromItsEncodedText()
        {
            // A 300-character title checks that a long title survives the round trip intact.
            string title = new string('T', 300);
            var encrypted = new LiveHelpTopicEncryptedId("KEY-1", "7.2", "topics/start.htm", title);

            var decrypted = new LiveHelpTopicDecryptedId(encrypted.Encoded);

            Assert.Equal("KEY-1", decrypted.Key);
            Assert.Equal("7.2", decrypted.Version);
            Assert.Equal("topics/start.htm", decrypted.Topic);
            Assert.Equal(title, decrypted.Title);
            // An id built by the encrypting type decodes with LiveHelpKeyVersion 2.
            Assert.Equal(2, decrypted.LiveHelpKeyVersion);
        }

        [Fact]
        public void TopicIdWithoutTitleComesBackWithoutTitle()
        {
            var encrypted = new LiveHelpTopicEncryptedId("KEY-1", "7.2", "topics/start.htm", null);

            var decrypted = new LiveHelpTopicDecryptedId(encrypted.Encoded);

            Assert.Equal("topics/start.htm", decrypted.Topic);
            Assert.Null(decrypted.Title);
        }

        [Fact]
        public void OutputIdComesBackFromItsEncodedText()
        {
            var encrypted = new LiveHelpOutputEncryptedId("KEY-2", "8.0");

            var decrypted = new LiveHelpOutputDecryptedId(encrypted.Encoded);

            Assert.Equal("KEY-2", decrypted.Key);
            Assert.Equal("8.0", decrypted.Version);
        }

        [Fact]
        public void ChangedEncodedTextFailsToDecrypt()
        {
            string encoded = new LiveHelpOutputEncryptedId("KEY-2", "8.0").Encoded;
            // Puts 'A' in place of the first character, or 'B' when it already is 'A', so the text
            // always differs from the encoded one while keeping the rest.
            string changed = (encoded[0] == 'A' ? 'B' : 'A') + encoded.Substring(1);

            // Record.Exception returns the thrown exception, or null if the constructor succeeds,
            // and a null fails the assertion below.
            Exception e = Record.Exception(() => new LiveHelpOutputDecryptedId(changed));

            // Mono's PKCS#1 v1.5 padding check is lenient: a changed block may decrypt to a version line that is no number.
            Assert.True(e is CryptographicException || e is FormatException, "Decrypted a changed text: " + e);
        }
    }
}
