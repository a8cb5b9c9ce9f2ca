/*
 * Describes a playing formation as a name plus player counts for up to three defence, three
 * midfield and three attack lines. The class only stores these numbers, and nothing here checks
 * that they add up to the team size.
 */
using OxyPlot;
using VelmeRex.Core.Infrastructure;
using VelmeRex.Core.Models.ViewModels;

namespace VelmeRex.Core.Models
{
    public class Formation
    {
        public Formation()
        {
        }

        public int Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Each count is a plain int with no range check, so negative or oversized values are kept
        /// as given.
        /// </summary>
        public int NrOfPlayersDefenceLine1
        {
            get;
            set;
        }

        public int NrOfPlayersDefenceLine2
        {
            get;
            set;
        }

        public int NrOfPlayersDefenceLine3
        {
            get;
            set;
        }

        public int NrOfPlayersMidfieldLine1
        {
            get;
            set;
        }

        public int NrOfPlayersMidfieldLine2
        {
            get;
            set;
        }

        public int NrOfPlayersMidfieldLine3
        {
            get;
            set;
        }

        public int NrOfPlayersAttackLine1
        {
            get;
            set;
        }

        public int NrOfPlayersAttackLine2
        {
            get;
            set;
        }

        public int NrOfPlayersAttackLine3
        {
            get;
            set;
        }
    }
}
