/*
 * Lets an object fill its state from the object passed in, an instance of an older version.
 */
namespace LittleEmpire2.GameLogic.Storage
{
    public interface IUpgradable
    {
        void InitFromPreviousVersion(object preObj);
    }
}
