/*
 * Holds one CNC command entry as a mutable record that raises PropertyChanged after each property
 * set, so bound views can refresh. Values can be filled at once through the five-argument
 * constructor or one at a time through the setters.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TelroFen.ElementExtentions.StorageClasses.CNC.DataClasses
{
    public class CncCommandInfo : INotifyPropertyChanged
    {
        #region Private fields ====================================

        private CncCommand command;
        private double commandLength;
        private double dimensionFromStartEnd;
        private double commandTolerance;
        /// <summary>
        /// Starts empty rather than null, so a default-constructed instance returns an empty
        /// CommandCode.
        /// </summary>
        private string commandCode = "";
        #endregion

        public CncCommandInfo()
        {
        }

        /// <summary>
        /// Parameter order differs from field order; fields are assigned directly, so no
        /// PropertyChanged is raised here.
        /// </summary>
        public CncCommandInfo(
            CncCommand command,
            string commandCode,
            double dimensionFromStartEnd,
            double commandLength,
            double commandTolerance)
        {
            this.command = command;
            this.commandCode = commandCode;
            this.dimensionFromStartEnd = dimensionFromStartEnd;
            this.commandLength = commandLength;
            this.commandTolerance = commandTolerance;
        }

        #region [===  Public properties  ===] ====================================

        public CncCommand Command {
            get { return command; }
            // Raises PropertyChanged on every set, even when the value is unchanged.
            set { command = value; OnPropertyChanged(); }
        }

        public string CommandCode {
            get { return commandCode; }
            set { commandCode = value; OnPropertyChanged(); }
        }

        public double DimensionFromStartEnd {
            get { return dimensionFromStartEnd; }
            set { dimensionFromStartEnd = value; OnPropertyChanged(); }
        }

        public double CommandTolerance {
            get { return commandTolerance; }
            set { commandTolerance = value; OnPropertyChanged(); }
        }

        public double CommandLength {
            get { return commandLength; }
            set { commandLength = value; OnPropertyChanged(); }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling setter's name, e.g. "CommandLength"; with no
        /// handler attached, nothing is raised.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
