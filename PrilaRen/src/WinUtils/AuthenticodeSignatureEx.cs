/*
 * Reads the Authenticode signatures embedded in a file. GetAuthenticodeSignatures uses crypt32's
 * CryptQueryObject to open the file's embedded PKCS #7 signed message. It copies the encoded
 * message out with a size-then-data pair of CryptMsgGetParam calls and decodes it with SignedCms.
 * ExtractSignaturesInfo turns each signer into an AuthenticodeSignatureInfo, following one nested
 * signature stored as an unsigned attribute, and GetTimestamps collects signing times from
 * counter-signers. Any failure is written to the console and yields null instead of an array.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace WinUtils
{
    public class AuthenticodeSignatureInfo
    {
        public X509Certificate2 SignerCertificate { get; set; }
        public string DigestAlgorithm { get; set; }
        /// <summary>
        /// Set only on top-level entries, so the chain is at most one level deep; a nested entry's
        /// own NestedSignature is never set.
        /// </summary>
        public AuthenticodeSignatureInfo NestedSignature { get; set; }
        /// <summary>
        /// An empty array when no counter-signer carries a signing-time attribute; never null for
        /// entries built here.
        /// </summary>
        public TimestampInfo[] TimeStamps { get; set; }
    }
    public class TimestampInfo
    {
        public X509Certificate2 Certificate { get; set; }
        /// <summary>
        /// Converted to local time from the decoded signing time.
        /// </summary>
        public DateTime SigningTime { get; set; }
    }
    public class AuthenticodeSignatureEx
    {
        /// <summary>
        /// pvObject is marshalled as a UTF-16 string. With CERT_QUERY_OBJECT_FILE, crypt32 reads it
        /// as a file path.
        /// </summary>
        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool CryptQueryObject(
            int dwObjectType,
            [MarshalAs(UnmanagedType.LPWStr)] string pvObject,
            int dwExpectedContentTypeFlags,
            int dwExpectedFormatTypeFlags,
            int dwFlags,
            ref int pdwMsgAndCertEncodingType,
            ref int pdwContentType,
            ref int pdwFormatType,
            ref IntPtr phCertStore,
            ref IntPtr phMsg,
            ref IntPtr ppvContext);

        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool CryptMsgGetParam(
            IntPtr hCryptMsg,
            int dwParamType,
            int dwIndex,
            byte[] pvData,
            ref int pcbData);

        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool CryptMsgClose(IntPtr hCryptMsg);

        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool CertCloseStore(IntPtr hCertStore, int dwFlags);

        /// <summary>
        /// Together these restrict the query to a file source holding embedded PKCS #7 signed
        /// content in binary form. Content of any other kind makes CryptQueryObject return false.
        /// </summary>
        private const int CERT_QUERY_OBJECT_FILE = 0x00000001;
        private const int CERT_QUERY_CONTENT_FLAG_PKCS7_SIGNED_EMBED = 0x00000400;
        private const int CERT_QUERY_FORMAT_FLAG_BINARY = 0x00000002;

        public static AuthenticodeSignatureInfo[] GetAuthenticodeSignatures(string filePath)
        {
            AuthenticodeSignatureInfo[] authenticodeSignatures = null;
            IntPtr phCertStore = IntPtr.Zero;
            IntPtr phMsg = IntPtr.Zero;
            IntPtr ppvContext = IntPtr.Zero;

            try
            {
                int msgAndCertEncodingType = 0;
                int contentType = 0;
                int formatType = 0;
                bool result = CryptQueryObject(
                    CERT_QUERY_OBJECT_FILE,
                    filePath,
                    CERT_QUERY_CONTENT_FLAG_PKCS7_SIGNED_EMBED,
                    CERT_QUERY_FORMAT_FLAG_BINARY,
                    0,
                    ref msgAndCertEncodingType,
                    ref contentType,
                    ref formatType,
                    ref phCertStore,
                    ref phMsg,
                    ref ppvContext);

                // The throw is caught below, so the caller sees null rather than an exception.
                if (!result)
                {
                    throw new InvalidOperationException("CryptQueryObject failed");
                }

                // The first call passes a null buffer and only writes the required byte count into
                // dataSize. The second call fills a buffer of exactly that size.
                int dataSize = 0;

                // get the size of the encoded message
                if (!CryptMsgGetParam(phMsg, 29, 0, null, ref dataSize))
                {
                    throw new InvalidOperationException("CryptMsgGetParam failed");
                }

                // allocate memory
                var pvData = new byte[dataSize];

                // get the data
                if (!CryptMsgGetParam(phMsg, 29, 0, pvData, ref dataSize))
                {
                    throw new InvalidOperationException("CryptMsgGetParam failed");
                }

                var signedCms = new SignedCms();
                // Malformed data makes Decode throw CryptographicException, which is handled like
                // any other failure.
                signedCms.Decode(pvData);

                authenticodeSignatures = ExtractSignaturesInfo(signedCms);
            }
            catch (Exception ex) {
                // Callers get null on any failure; the exception text only goes to the console.
                Console.WriteLine($"GetAuthenticodeSignatures Exception: {ex}");
            }
            finally
            {
                // The handles start as IntPtr.Zero and are tested because CryptQueryObject may
                // fail before setting them. This cleanup also runs after any exception.
                if (phMsg != IntPtr.Zero)
                {
                    CryptMsgClose(phMsg);
                }

                if (phCertStore != IntPtr.Zero)
                {
                    CertCloseStore(phCertStore, 0);
                }
            }

            return authenticodeSignatures;
        }

        private static AuthenticodeSignatureInfo[] ExtractSignaturesInfo(SignedCms signedCms)
        {
            // Sized to the signer count and filled in signer order by index.
            var signatureInfos = new AuthenticodeSignatureInfo[signedCms.SignerInfos.Count];
            var index = 0;
            foreach (SignerInfo signerInfo in signedCms.SignerInfos)
            {
                var signatureInfo = new AuthenticodeSignatureInfo
                {
                    SignerCertificate = signerInfo.Certificate,
                    DigestAlgorithm = signerInfo.DigestAlgorithm.FriendlyName,
                    TimeStamps = GetTimestamps(signerInfo)
                };

                CryptographicAttributeObject nestedSignatureObject = null;
                // Only the first unsigned attribute with this OID is used as the nested-signature
                // container.
                foreach (CryptographicAttributeObject attributeObject in signerInfo.UnsignedAttributes)
                {
                    if (attributeObject.Oid.Value == "1.3.6.1.4.1.311.2.4.1")
                    {
                        nestedSignatureObject = attributeObject;
                        break;
                    }
                }

                if (nestedSignatureObject != null)
                {
                    // The first value carrying the same OID is decoded as a separate SignedCms,
                    // and only its first signer is kept. If that message is malformed or has no
                    // signers, the exception aborts the whole call, which then returns null.
                    foreach (AsnEncodedData asnEncodedData in nestedSignatureObject.Values)
                    {
                        if (asnEncodedData.Oid.Value == "1.3.6.1.4.1.311.2.4.1")
                        {
                            var nestedSignedCms = new SignedCms();
                            nestedSignedCms.Decode(asnEncodedData.RawData);
                            var nestedSignerInfo = nestedSignedCms.SignerInfos[0];
                            signatureInfo.NestedSignature = new AuthenticodeSignatureInfo
                            {
                                SignerCertificate = nestedSignerInfo.Certificate,
                                DigestAlgorithm = nestedSignerInfo.DigestAlgorithm.FriendlyName,
                                TimeStamps = GetTimestamps(nestedSignerInfo)
                            };
                            break;
                        }
                    }
                }

                signatureInfos[index++] = signatureInfo;
            }

            return signatureInfos;
        }

        private static TimestampInfo[] GetTimestamps(SignerInfo signerInfo)
        {
            var timestamps = new List<TimestampInfo>();
            // Each counter-signer contributes at most one timestamp, from its first signing-time
            // attribute. Counter-signers without one are skipped.
            foreach (SignerInfo counterSignerInfo in signerInfo.CounterSignerInfos)
            {
                foreach (CryptographicAttributeObject attribute in counterSignerInfo.SignedAttributes)
                {
                    if (attribute.Oid.Value == "1.2.840.113549.1.9.5") // Signing time OID
                    {
                        // Only the attribute's first value is decoded.
                        var signingTime = new Pkcs9SigningTime(attribute.Values[0].RawData);
                        timestamps.Add(new TimestampInfo
                        {
                            Certificate = counterSignerInfo.Certificate,
                            SigningTime = signingTime.SigningTime.ToLocalTime()
                        });
                        break;
                    }
                }
            }
            return timestamps.ToArray();
        }
    }
}
