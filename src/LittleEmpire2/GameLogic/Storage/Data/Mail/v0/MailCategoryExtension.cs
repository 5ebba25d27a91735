/*
 * Groups mail categories: system and player mail count as mail, and defence and attack reports
 * count as reports; any other category matches neither.
 */
namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    public static class MailCategoryExtension
    {
        public static bool IsMail(this MailCategory category)
        {
            return category == MailCategory.SystemMail || category == MailCategory.PlayerMail;
        }

        public static bool IsReport(this MailCategory category)
        {
            return category == MailCategory.DefenceReport || category == MailCategory.AttackReport;
        }
    }
}
