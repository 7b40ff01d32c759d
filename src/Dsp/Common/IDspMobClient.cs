/*
 * Single initialization call taking app id, token, publisher name and domain strings.
 */
namespace Dsp.Common
{
    public interface IDspMobClient
    {
        void Init(string appId, string token, string pubName, string domain);
    }
}
