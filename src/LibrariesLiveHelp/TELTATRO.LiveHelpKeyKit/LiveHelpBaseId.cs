/*
 * Turns a key and version, plus any fields a subclass adds, into an RSA-encrypted Base64 string
 * and back again. Encrypt writes a format number line and then WriteData's lines as UTF-16 text,
 * encrypts it in 128-byte chunks with the public key from resources, and stores the Base64 in
 * mEncoded. Decrypt reverses this with the private key in 256-byte chunks, stores the number in
 * mLiveHelpKeyVersion and passes the rest to ReadData. Subclass constructors set the fields or
 * mEncoded first and then call one of the two, so each ReadData override must read lines in the
 * order its WriteData wrote them. GenerateKeyFiles writes a new 2048-bit key pair as private and
 * public XML files.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.LiveHelpKeyKit
{
    public abstract class LiveHelpBaseId
    {
        /// <summary>
        /// Format number written as the first line of every encrypted payload; Decrypt stores
        /// whatever number it finds and does not compare it with this one.
        /// </summary>
        private static int
            mCurrentLiveHelpKeyVersion = 2;

        protected string
            mKey;
        protected string
            mVersion;
        /// <summary>
        /// Set only by Decrypt from the payload's first line, so it stays 0 on objects built
        /// through Encrypt.
        /// </summary>
        protected int mLiveHelpKeyVersion;
        protected string
            mEncoded;

        public int LiveHelpKeyVersion { get { return this.mLiveHelpKeyVersion; } }
        public string Key { get { return this.mKey; } }
        public string Version { get { return this.mVersion; } }
        public string Encoded { get { return this.mEncoded; } }

        public LiveHelpBaseId()
        {
        }
        /// <summary>
        /// Fills the fields from mEncoded, which must be set before the call; invalid Base64 makes
        /// Convert throw, and data not made with the matching public key makes rsa.Decrypt throw.
        /// </summary>
        protected void Decrypt()
        {
            IUrl url = new Url("resources:License/LiveHelpId/Private.xml");
            XmlDocument d = new XmlDocument();
            XmlDocumentWrapper.Load(d, url);
            string xmlPrivateKey = d.DocumentElement.OuterXml;

            CspParameters p = new CspParameters();
            // The machine key store lets the provider work without a loaded user profile, as under
            // a service account.
            p.Flags = CspProviderFlags.UseMachineKeyStore;
            using (var rsa = new RSACryptoServiceProvider(p))
            {
                rsa.FromXmlString(xmlPrivateKey);

                using (var ms = new MemoryStream(Convert.FromBase64String(this.mEncoded)))
                {
                    ms.Position = 0;

                    using (var result = new MemoryStream())
                    {
                        // 256 bytes is one ciphertext block of a 2048-bit key, the size
                        // GenerateKeyFiles makes; Encrypt only writes whole blocks, so each read
                        // here gets a full block until the stream ends.
                        int length = 256;
                        byte[] bytes;

                        for (;;)
                        {
                            var block = new byte[length];

                            if (ms.Read(block, 0, length) == 0)
                                break;

                            // false selects PKCS#1 v1.5 padding, the same mode Encrypt uses.
                            byte[] decryptedBytes = rsa.Decrypt(block, false);
                            result.Write(decryptedBytes, 0, decryptedBytes.Length);
                        }
                        // Skips the two-byte byte order mark at the start of the decrypted text.
                        result.Position = 2;
                        bytes = new byte[result.Length];
                        result.Read(bytes, 0, (int) result.Length);

                        using (var sr =
                            new StringReader(Encoding.Unicode.GetString(bytes)))
                        {
                            // The first line is the format number; int.Parse throws if it is
                            // missing or not numeric.
                            this.mLiveHelpKeyVersion = int.Parse(sr.ReadLine());
                            // Any text after the last written line is the zero fill of the final
                            // block, which decodes as NUL characters.
                            this.ReadData(sr);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds mEncoded from the current field values, so fields changed after this call are not
        /// reflected in Encoded.
        /// </summary>
        protected void Encrypt()
        {
            IUrl url = new Url("resources:License/LiveHelpId/Public.xml");
            XmlDocument d = new XmlDocument();
            XmlDocumentWrapper.Load(d, url);
            string xmlPublicKey = d.DocumentElement.OuterXml;

            CspParameters p = new CspParameters();
            p.Flags = CspProviderFlags.UseMachineKeyStore;
            using (var rsa = new RSACryptoServiceProvider(p))
            {
                rsa.FromXmlString(xmlPublicKey);

                using (var ms = new MemoryStream())
                {
                    // With Encoding.Unicode the writer emits a two-byte byte order mark first,
                    // which Decrypt skips.
                    using (var w = new StreamWriter(ms, Encoding.Unicode))
                    {
                        w.WriteLine(mCurrentLiveHelpKeyVersion);
                        this.WriteData(w);
                        w.Flush();

                        // Rewinds so the loop reads the text that was just written.
                        ms.Position = 0;

                        using (var result = new MemoryStream())
                        {
                            // 128 plaintext bytes per block stay under the PKCS#1 v1.5 limit of a
                            // 2048-bit key, and each block encrypts to 256 bytes. Example: 300
                            // bytes of text make three blocks, the last with 44 bytes and 84
                            // zeros, giving 768 bytes before Base64.
                            int length = 128;
                            byte[] encryptedBytes;

                            for (;;)
                            {
                                var block = new byte[length];

                                if (ms.Read(block, 0, length) == 0)
                                    break;

                                byte[] encBytes = rsa.Encrypt(block, false);
                                result.Write(encBytes, 0, encBytes.Length);
                            }
                            result.Flush();

                            result.Position = 0;
                            encryptedBytes = new byte[result.Length];
                            result.Read(encryptedBytes, 0, (int) result.Length);

                            this.mEncoded = Convert.ToBase64String(encryptedBytes);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Base layout: a key line and then a version line, read in the same order WriteData writes
        /// them.
        /// </summary>
        protected virtual void ReadData(StringReader sr)
        {
            this.mKey = sr.ReadLine();
            this.mVersion = sr.ReadLine();
        }
        protected virtual void WriteData(StreamWriter w)
        {
            w.WriteLine(this.mKey);
            w.WriteLine(this.mVersion);
        }
        /// <summary>
        /// Writes a new 2048-bit RSA pair, with all parameters in the private file and only the
        /// modulus and exponent in the public file; a null argument falls back to a fixed path.
        /// </summary>
        public static void GenerateKeyFiles(IUrl publicFile, IUrl privateFile)
        {
            if (privateFile == null)
                privateFile = new Url("R:\\TELTATRO\\Source.Net\\LibrariesLiveHelp\\TELTATRO.LiveHelpKeyKit\\Resources\\License\\LiveHelpId\\Private.xml");
            if (publicFile == null)
                publicFile = new Url("R:\\TELTATRO\\Source.Net\\LibrariesLiveHelp\\TELTATRO.LiveHelpKeyGeneratorKit\\Resources\\License\\LiveHelpId\\Public.xml");

            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                XmlDocument d = new XmlDocument();
                d.LoadXml(rsa.ToXmlString(true));
                XmlDocumentWrapper.Save(d, privateFile);

                XmlDocument d2 = new XmlDocument();
                d2.LoadXml(rsa.ToXmlString(false));
                XmlDocumentWrapper.Save(d2, publicFile);
            }
        }
    }
}
