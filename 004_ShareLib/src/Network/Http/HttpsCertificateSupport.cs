/*
 * Hooks a custom server certificate check into ServicePointManager, which applies to the whole
 * process, and lets callers switch it on or off. While it is on, certificates with a name mismatch
 * or chain errors are accepted and a missing certificate is rejected. The static flag and the
 * callback subscription always change together in the property setter, so the flag is the only
 * record of whether the callback is attached.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace ShareLib.Network.Http
{
    /// <summary>
    /// HTTPS 인증서 지원
    /// </summary>
    public static class HttpsCertificateSupport
    {
        /// <summary>
        /// 사용자 정의 인증서 검증 함수 사용 여부 (간단하게 인증서 오류를 처리)
        /// </summary>
        public static bool IsUseCustomCertificateValidationCallback
        {
            get => isUseCustomCertificateValidationCallback; 
            set
            {
                // The flag check makes repeated true assignments do nothing, so the callback is
                // never added twice; a second += would need a second -= before the callback is
                // fully detached.
                if (value == true)
                {
                    if (isUseCustomCertificateValidationCallback == false)
                    {
                        isUseCustomCertificateValidationCallback = true;
                        ServicePointManager.ServerCertificateValidationCallback += CustomCertificateValidationCallback;
                    }
                }
                else
                {
                    // Removal happens only when the flag says the callback is attached, which
                    // keeps the flag and the subscription in step.
                    if (isUseCustomCertificateValidationCallback == true)
                    {
                        isUseCustomCertificateValidationCallback = false;
                        ServicePointManager.ServerCertificateValidationCallback -= CustomCertificateValidationCallback;
                    }
                }
            }
        }


        /// <summary>
        /// 사용자 정의 인증서 검증 함수 사용 여부
        /// </summary>
        private static bool isUseCustomCertificateValidationCallback = false;

        /// <summary>
        /// SslPolicyErrors is a flags value, so a combined value matches none of the cases and
        /// keeps the initial true. For example, RemoteCertificateNotAvailable together with
        /// RemoteCertificateNameMismatch is 1 | 2 = 3, and it is accepted. Only the single value
        /// RemoteCertificateNotAvailable returns false.
        /// </summary>
        private static bool CustomCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool ret = true;
            switch (sslPolicyErrors)
            {
                case SslPolicyErrors.None:
                    ret = true;
                    break;
                case SslPolicyErrors.RemoteCertificateNameMismatch:
                    ret = true;
                    break;
                case SslPolicyErrors.RemoteCertificateNotAvailable:
                    ret = false;
                    break;
                case SslPolicyErrors.RemoteCertificateChainErrors:
                    ret = true;
                    break;
            }
            return ret;
        }
    }
}
