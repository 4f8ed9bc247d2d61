/*
 * Declares six alarm operations with one shared signature, taking terminal id, account id and
 * integer alarm type and returning bool; only their names tell them apart here.
 */
namespace Bralavia.Business.FoodAndBeverage.Interfaces.Repositories
{
    /// <summary>
    /// Intellia repository interface
    /// </summary>
    public interface IIntelliaRepository
    {
        bool CreateAlarm(int TerminalId, long AccountId, int AlarmType);
        bool CancelAlarm(int TerminalId, long AccountId, int AlarmType);
        bool SolveAlarm(int TerminalId, long AccountId, int AlarmType);
        bool AbandonAlarm(int TerminalId, long AccountId, int AlarmType);
        bool TransferAlarm(int TerminalId, long AccountId, int AlarmType);
        bool ExpiredAlarm(int TerminalId, long AccountId, int AlarmType);
    }
}
