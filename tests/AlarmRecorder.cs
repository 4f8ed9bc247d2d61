/*
 * Each create or expired alarm becomes one line of text in Calls, and its result comes from Answer
 * for that terminal, so a test can read back the alarms in call order and choose whether each
 * succeeds, fails or throws; the other four alarm calls throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;

namespace FoodAndBeverage.Tests
{
    /// <summary>
    /// The tests' own IIntelliaRepository: records each alarm and answers with Answer, which may
    /// throw.
    /// </summary>
    public class AlarmRecorder : IIntelliaRepository
    {
        /// <summary>
        /// Each entry reads "&lt;kind&gt; &lt;terminal&gt; &lt;account&gt; &lt;alarm type&gt;",
        /// e.g. ExpiredAlarm(10, 42, 1902) adds "expired 10 42 1902"; entries stay in call order
        /// and are never cleared.
        /// </summary>
        public List<string> Calls { get; } = new List<string>();

        /// <summary>
        /// Only the terminal id reaches Answer; the default returns true for every terminal.
        /// </summary>
        public Func<int, bool> Answer { get; set; } = terminalId => true;

        public bool CreateAlarm(int TerminalId, long AccountId, int AlarmType) => Record("create", TerminalId, AccountId, AlarmType);

        public bool ExpiredAlarm(int TerminalId, long AccountId, int AlarmType) => Record("expired", TerminalId, AccountId, AlarmType);

        /// <summary>
        /// Cancel, solve, abandon and transfer are not recorded, so any call to them surfaces as
        /// NotSupportedException.
        /// </summary>
        public bool CancelAlarm(int TerminalId, long AccountId, int AlarmType) => throw new NotSupportedException();

        public bool SolveAlarm(int TerminalId, long AccountId, int AlarmType) => throw new NotSupportedException();

        public bool AbandonAlarm(int TerminalId, long AccountId, int AlarmType) => throw new NotSupportedException();

        public bool TransferAlarm(int TerminalId, long AccountId, int AlarmType) => throw new NotSupportedException();

        private bool Record(string kind, int terminalId, long accountId, int alarmType)
        {
            // The entry is added before Answer runs, so it stays in Calls even when Answer throws.
            Calls.Add($"{kind} {terminalId} {accountId} {alarmType}");
            return Answer(terminalId);
        }
    }
}
