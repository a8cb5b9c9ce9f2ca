/*
 * SQLite.Net table mappings for the Match, Opponent, Player and MatchRemark tables. Each class
 * only carries auto-properties, and the Table attribute gives the stored table name. SQLite.Net
 * reads and writes rows through these classes; they hold no logic of their own.
 */
using System;
using SQLite.Net.Attributes;

namespace VelmeRex.Core.Models.Legacy
{
    [Table("Match")]
    public class LegacyMatch
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public bool AwayMatch { get; set; }
        public bool ExerciseMatch { get; set; }
        public bool CupMatch { get; set; }
        public DateTime Scheduled { get; set; }
        public int FormationId { get; set; }
        public int HalfDuration { get; set; }
        public int OponentId { get; set; }
        public MatchStatus MatchStatus { get; set; }
    }

    [Table("Opponent")]
    public class LegacyOpponent
    {
        /// <summary>
        /// Unlike the other three classes, this Id has no PrimaryKey or AutoIncrement attribute, so
        /// its value is not generated by SQLite.Net.
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }
    }

    [Table("Player")]
    public class LegacyPlayer
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Name { get; set; }

        public string Nr { get; set; }

        public bool Striker { get; set; }

        public bool Midfielder { get; set; }

        public bool Defender { get; set; }

        public bool Goalie { get; set; }

        public bool IsDeleted { get; set; }
    }

    [Table("MatchRemark")]
    public class LegacyMatchRemark
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int MatchId { get; set; }
        public int SecondaryRemarkId { get; set; }
        public int Minute { get; set; }
        public string Remark { get; set; }
    }
}
