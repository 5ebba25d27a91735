/*
 * Upgrades a v0 mail collection to v1 by keeping only the old collection's ToString text, which
 * ToString returns after a v1 prefix. Any other input, including null, leaves that text empty.
 */
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;

namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v1
{
    public class MailCollection : IUpgradable
    {
        string dumpString = string.Empty;

        public MailCollection() {}

        public void InitFromPreviousVersion(object preObj)
        {
            v0.MailCollection mc = preObj as v0.MailCollection;
            if (mc != null)
            {
                dumpString = mc.ToString();
            }
        }

        public override string ToString()
        {
            return string.Format("[v1.MailCollection] {0}", dumpString);
        }
    }

}
