namespace Talvevex.Communication
{
    /// <summary>
    /// Status of the demo perforating board.
    /// </summary>
    public class DemoPerfStatus
    {
        /// <summary>
        /// All flags start false, and the Initialize command returns the board to this state by
        /// making a new instance.
        /// </summary>
        private bool _hostToPerfUnitCrcError = false;
        private bool _invalidCommandHostToPerfUnit = false;
        private bool _overcurrentDetected = false;
        private bool _toolTimeoutNoResponse = false;
        private bool _toolToPerfUnitCrcError = false;
        private bool _diodeORRelayClosed = false;
        /// <summary>
        /// K1 and K2 are false in log mode and true in perf mode.
        /// </summary>
        private bool _K1RelaySetToPerfMode = false;
        private bool _wlPowerSupplyOn = false;
        private bool _biasManual = false;
        private bool _K2RelaySetToPerfMode = false;
        private bool _shootingPSVoltNegDetected = false;
        private bool _shootingPSVoltPosDetected = false;
        private bool _shootingPSOvervoltageDetected = false;
        /// <summary>
        /// The two SPS control flags are set and cleared only by their own on and off commands.
        /// </summary>
        private bool _spsControl2On = false;
        private bool _spsControl1On = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="DemoPerfStatus"/> class.
        /// </summary>
        public DemoPerfStatus()
        {
        }

        /// <summary>
        /// Gets a value indicating whether [host to perf unit CRC error].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [host to perf unit CRC error]; otherwise, <c>false</c>.
        /// </value>
        public bool HostToPerfUnitCrcError
        {
            get => _hostToPerfUnitCrcError;
            set => _hostToPerfUnitCrcError = value;
        }

        /// <summary>
        /// Gets a value indicating whether [invalid command host to perf unit].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [invalid command host to perf unit]; otherwise, <c>false</c>.
        /// </value>
        public bool InvalidCommandHostToPerfUnit
        {
            get => _invalidCommandHostToPerfUnit;
            set => _invalidCommandHostToPerfUnit = value;
        }

        /// <summary>
        /// Gets a value indicating whether [overcurrent detected].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [overcurrent detected]; otherwise, <c>false</c>.
        /// </value>
        public bool OvercurrentDetected
        {
            get => _overcurrentDetected;
            set => _overcurrentDetected = value;
        }

        /// <summary>
        /// Gets a value indicating whether [tool timeout no response].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [tool timeout no response]; otherwise, <c>false</c>.
        /// </value>
        public bool ToolTimeoutNoResponse
        {
            get => _toolTimeoutNoResponse;
            set => _toolTimeoutNoResponse = value;
        }

        /// <summary>
        /// Gets a value indicating whether [tool to perf unit CRC error].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [tool to perf unit CRC error]; otherwise, <c>false</c>.
        /// </value>
        public bool ToolToPerfUnitCrcError
        {
            get => _toolToPerfUnitCrcError;
            set => _toolToPerfUnitCrcError = value;
        }

        /// <summary>
        /// Gets a value indicating whether [diode or relay closed].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [diode or relay closed]; otherwise, <c>false</c>.
        /// </value>
        public bool DiodeORRelayClosed
        {
            get => _diodeORRelayClosed;
            set => _diodeORRelayClosed = value;
        }

        /// <summary>
        /// Gets a value indicating whether [k1 relay set to perf mode].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [k1 relay set to perf mode]; otherwise, <c>false</c>.
        /// </value>
        public bool K1RelaySetToPerfMode
        {
            get => _K1RelaySetToPerfMode;
            set => _K1RelaySetToPerfMode = value;
        }

        /// <summary>
        /// Gets a value indicating whether [wl power supply on].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [wl power supply on]; otherwise, <c>false</c>.
        /// </value>
        public bool WLPowerSupplyOn
        {
            get => _wlPowerSupplyOn;
            set => _wlPowerSupplyOn = value;
        }

        /// <summary>
        /// Gets a value indicating whether [bias manual].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [bias manual]; otherwise, <c>false</c>.
        /// </value>
        public bool BiasManual
        {
            get => _biasManual;
            set => _biasManual = value;
        }

        /// <summary>
        /// Gets a value indicating whether [k2 relay set to perf mode].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [k2 relay set to perf mode]; otherwise, <c>false</c>.
        /// </value>
        public bool K2RelaySetToPerfMode
        {
            get => _K2RelaySetToPerfMode;
            set =>_K2RelaySetToPerfMode = value;
        }
        
        /// <summary>
        /// Gets a value indicating whether [shooting PS volt neg detected].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [shooting PS volt neg detected]; otherwise, <c>false</c>.
        /// </value>
        public bool ShootingPSVoltNegDetected
        {
            get => _shootingPSVoltNegDetected;
            set => _shootingPSVoltNegDetected = value;
        }

        /// <summary>
        /// Gets a value indicating whether [shooting PS volt pos detected].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [shooting PS volt pos detected]; otherwise, <c>false</c>.
        /// </value>
        public bool ShootingPSVoltPosDetected
        {
            get => _shootingPSVoltPosDetected;
            set => _shootingPSVoltPosDetected = value;
        }

        /// <summary>
        /// Gets a value indicating whether [shooting PS overvoltage detected].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [shooting PS overvoltage detected]; otherwise, <c>false</c>.
        /// </value>
        public bool ShootingPSOvervoltageDetected
        {
            get => _shootingPSOvervoltageDetected;
            set => _shootingPSOvervoltageDetected = value;
        }

        /// <summary>
        /// Gets a value indicating whether [SPS control2 on].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [SPS control2 on]; otherwise, <c>false</c>.
        /// </value>
        public bool SpsControl2On
        {
            get => _spsControl2On;
            set => _spsControl2On = value;
        }

        /// <summary>
        /// Gets a value indicating whether [SPS control1 on].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [SPS control1 on]; otherwise, <c>false</c>.
        /// </value>
        public bool SpsControl1On
        {
            get => _spsControl1On;
            set => _spsControl1On = value;
        }
    }
}
