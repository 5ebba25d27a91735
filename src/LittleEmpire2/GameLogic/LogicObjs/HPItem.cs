/*
 * Holds one value shown on an HP display: its text, show type, damage type and font type, all set
 * once by the constructor.
 */
namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class HPItem
    {
        public LBE.DamageType damageType;
        public string text;
        public EHPShowType type;
        public EHPFontType fontType;

        public HPItem(string text, EHPShowType type, LBE.DamageType damageType, EHPFontType fontType)
        {
            this.type = type;
            this.text = text;
            this.damageType = damageType;
            this.fontType = fontType;
        }
    }
}
