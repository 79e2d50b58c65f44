/*
 * Appends log messages to SPSPanel.log in the data folder, each one encrypted with an embedded RSA
 * public key. Log puts the current local time, in its 8-byte binary form, in front of the message
 * bytes, encrypts the combined bytes, and appends the cipher block to the file. Any failure while
 * encrypting or writing drops that message silently.
 */
using System;
using System.Text;

using System.IO;

using System.Security;
using System.Security.Cryptography;

namespace Talvevex.CFSoftware
{
    public class LogEncryptor : IDisposable
    {
        bool disposed;

        const string m_publicKey = "<RSAKeyValue><Modulus>0yuL5UUJqQSE79hVVtqTPRLvsqJF3cY3LtkE0Vf+JWOerDoeOSEsmnnfEFf1P1YmjSmaQhkTEYZ5Cd3y3uK//GEV72Ut7j7sZZ/L7RbHU98=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        string m_fileName = "";
        UTF8Encoding m_encoder = new UTF8Encoding();
        const int m_keySize = 80;
        /// <summary>
        /// Holds only the public key loaded in the constructor, so it can encrypt but not decrypt.
        /// </summary>
        RSACryptoServiceProvider m_rsa = new RSACryptoServiceProvider();

        public LogEncryptor()
        {
            m_rsa.FromXmlString(m_publicKey);
            m_fileName = Path.Combine(FileManager.TitanDataPath, "SPSPanel.log");
        }

        ~LogEncryptor()
        {
            Dispose(false);
        }

        #region Public Methods

        public void Log(string plaintext)
        {
            WriteData(encryptText(plaintext));
        }

        byte[] encryptText(string _toLog)
        {
            byte[] encryptedText = null;
            try
            {
                long timestamp = DateTime.Now.ToBinary(); // 8 bytes.
                byte[] timeBytes = BitConverter.GetBytes(timestamp);
                byte[] textBytes = m_encoder.GetBytes(_toLog);

                byte[] tobeCoded = new byte[timeBytes.Length + textBytes.Length];

                System.Array.Copy(timeBytes, tobeCoded, timeBytes.Length);
                System.Array.Copy(textBytes, 0, tobeCoded, timeBytes.Length, textBytes.Length);

                // false selects PKCS#1 v1.5 padding. The input must fit in one RSA block; longer
                // input throws, which is caught, and null is returned.
                encryptedText = m_rsa.Encrypt(tobeCoded, false);
            }
            catch
            {
            }
            return encryptedText;
        }

        void WriteData(byte[] _encryptedText)
        {
            try
            {
                // A null result from encryptText means nothing is appended.
                if (_encryptedText != null)
                {
                    // The file is opened and closed for each message with no sharing, so each
                    // record is written out before Log returns.
                    using (var stream = new FileStream(m_fileName, FileMode.Append, FileAccess.Write, FileShare.None))
                    {
                        using (BinaryWriter writer = new BinaryWriter(stream))
                        {
                            // Writes the raw bytes with no length prefix; every record has the
                            // key's fixed block length.
                            writer.Write(_encryptedText);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (m_rsa != null)
                    {
                        m_rsa.Dispose();
                    }
                }
                disposed = true;
            }
        }

        #endregion
    }

}
