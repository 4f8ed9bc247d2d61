/*
 * Maps the terminals table's te_terminal_id key and te_current_account_id column through Dapper's
 * attributes. After mapping to the domain type, TerminalRepository checks CurrentAccountId to find
 * a linked account.
 */
using System.Diagnostics.CodeAnalysis;
using Dapper;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Domain.Entities;

namespace Bralavia.Business.FoodAndBeverage.Adapters.Repositories.Entities
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [Table("terminals")]
    public class Terminal : ITerminal
    {
        [Key]
        [Column("te_terminal_id")]
        public int Id { get; set; }

        [Column("te_current_account_id")]
        public long CurrentAccountId { get; set; }
    }

}
