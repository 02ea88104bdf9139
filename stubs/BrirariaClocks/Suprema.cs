// Stand-in for the Suprema UniFinger matcher (namespace Suprema): the template rotation the code calls.
// The simulated sensors match templates in any orientation, so rotation leaves the bytes as they are.
namespace Suprema
{
    public enum UFM_STATUS { UFM_OK = 0, OK = 0, UFM_ERROR = -1 }

    public class UFMatcher
    {
        public UFM_STATUS RotateTemplate(byte[] template, int templateSize)
        {
            return template == null || templateSize > template.Length ? UFM_STATUS.UFM_ERROR : UFM_STATUS.UFM_OK;
        }
    }
}
