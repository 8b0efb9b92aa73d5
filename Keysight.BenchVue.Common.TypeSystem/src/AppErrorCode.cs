/*
 * Gathers the application's numeric error codes as static read-only int properties, each returning
 * a fixed literal with no state behind it, so every read gives the same value and reads may happen
 * in any order. Values fall into groups: negative for acquisition, start-time and trace failures,
 * low thousands for files, channels and validation, the 4000s for data-log and storage results,
 * and the 5000s for instrument and communication faults. Four base values and a -1 catch-all sit
 * alongside them. Callers compare a returned int against these properties. Some values are shared
 * by two names, and several sit outside the ranges their section banners name.
 */
namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Holds the application's numeric error codes as static read-only properties; callers compare
    /// results against these values.
    /// </summary>
    public class AppErrorCode
    {
        #region Constructor, Destructor

        /// <summary>
        /// The private constructor stops anyone creating an instance, so codes are only reached
        /// through the class name.
        /// </summary>
        private AppErrorCode()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// These are getters, not const fields, so they cannot be used as switch case labels;
        /// compare them with if/else instead. The codes from here to -20002 are negative, while the
        /// file and configuration codes further down are positive.
        /// </summary>
        public static int CONFIG_CHANGE_NOT_ALLOWED_IN_ACQUISTION
        {
            get
            {
                // Each getter in this class reads no field and computes nothing; it returns its
                // literal directly, so reading a code has no side effects and cannot throw.
                return -10000;
            }
        }

        /// <summary>
        /// The codes in this block step down by one, from -10000 at
        /// CONFIG_CHANGE_NOT_ALLOWED_IN_ACQUISTION to -10005 at SYSTEM_OUT_OF_MEMORY.
        /// </summary>
        public static int NOT_ABLE_TO_START_ACQUISTION_ON_INST
        {
            get
            {
                return -10001;
            }
        }

        public static int NOT_ABLE_TO_CONFIGURE_DEFAULT_ACQUISTION_SETTINGS
        {
            get
            {
                return -10002;
            }
        }

        public static int INVALID_COMMAND_LINE_PARAM
        {
            get
            {
                return -10003;
            }
        }

        public static int APPLICATION_IS_WAITING_FOR_USER_RESPONSE
        {
            get
            {
                return -10004;
            }
        }

        /// <summary>
        /// This is one of four memory-related codes with different values: -10005 here, 3026 for
        /// ERROR_LOW_MEMORY, 4102 for HR_E_OUTOFMEMORY and 4117 for HR_STG_E_INSUFFICIENTMEMORY. A
        /// test for any out-of-memory result must compare against each of them.
        /// </summary>
        public static int SYSTEM_OUT_OF_MEMORY
        {
            get
            {
                return -10005;
            }
        }

        /// <summary>
        /// -10011 and -10012 continue the negative block from -10005, leaving -10006 to -10010
        /// unassigned.
        /// </summary>
        public static int START_TIME_SHOULD_BE_IN_FUTURE
        {
            get
            {
                return -10011;
            }
        }

        /// <summary>
        /// Only -10012 is returned; the code carries no day count, so any limit it reports on is
        /// held wherever the check is made.
        /// </summary>
        public static int START_TIME_SHOULD_BE_LESS_THAN_24_DAYS
        {
            get
            {
                return -10012;
            }
        }

        /// <summary>
        /// Trace codes start a separate negative block at -20001.
        /// </summary>
        public static int TRACE_CAPTURE_NOT_SUPPORTED
        {
            get
            {
                return -20001;
            }
        }

        /// <summary>
        /// -20002 is one step below -20001, counting downward in the same way as the -10000 block.
        /// </summary>
        public static int TRACE_NO_DATA_TO_CAPTURE
        {
            get
            {
                return -20002;
            }
        }

        /// <summary>
        /// 551 stands outside the ranges named in the section comments below.
        /// </summary>
        public static int IO_LIB_NOT_INSTALL
        {
            get
            {
                return 551;
            }
        }

        /*---------------------------------------------
         |  Open/Save related errors = 2001-2999.      |
         ---------------------------------------------*/
        public static int CONFIG_FILE_NOT_REGISTERED
        {
            get
            {
                return 2000;
            }
        }
		
        /// <summary>
        /// The banner above names 2001-2999, but the first code in this group,
        /// CONFIG_FILE_NOT_REGISTERED, is 2000.
        /// </summary>
        public static int ERROR_ON_CONFIG_READ
        {
            get
            {
                return 2001;
            }
        }
		
        /// <summary>
        /// FILE_ALREADY_EXIST (2002) and DATALOG_ALREADY_EXIST (2006) are separate values, so a
        /// check for an existing target has to name the code that matches the kind of file.
        /// </summary>
        public static int FILE_ALREADY_EXIST
        {
            get
            {
                return 2002;
            }
        }
		
        public static int INVALID_FILENAME
        {
            get
            {
                return 2003;
            }
        }
		
        public static int CONFIG_FILENAME_INVALID_CHAR
        {
            get
            {
                return 2004;
            }
        }
		
        /// <summary>
        /// A blank name has its own code, 2005, apart from INVALID_FILENAME (2003) and
        /// CONFIG_FILENAME_INVALID_CHAR (2004); the three are not folded into one value.
        /// </summary>
        public static int CONFIG_FILENAME_BLANK
        {
            get
            {
                return 2005;
            }
        }
		
        public static int DATALOG_ALREADY_EXIST
        {
            get
            {
                return 2006;
            }
        }
		
        public static int CONFIG_NOT_EXIST
        {
            get
            {
                return 2007;
            }
        }
		
        /// <summary>
        /// 2008 ends the open/save group, and no code in this class uses 2009 through 2899.
        /// </summary>
        public static int INVALID_DATALOG_NAME
        {
            get
            {
                return 2008;
            }
        }


        /*---------------------------------------------
         |  module loading related errors = 2901-2999. |
         ---------------------------------------------*/

        /*---------------------------------------------
         |  Channel configuration errors = 3001-3299   |
         ---------------------------------------------*/
        public static int INVALID_CHANNEL_NAME
        {
            // 2900 sits under the channel configuration banner in source order but below that
            // banner's 3001-3299 range. It is also one below the module loading range 2901-2999
            // named just before it.
            get
            {
                return 2900;
            }
        }
		
        /// <summary>
        /// 2901 is the first value of the module loading range and the only code in this class
        /// inside 2901-2999.
        /// </summary>
        public static int MODULE_HELP_MISSING
        {
            get
            {
                return 2901;
            }
        }
		
        /// <summary>
        /// 3000 falls one below the channel banner's start of 3001. MAX_GRAPH_CONDITION and
        /// MAX_CHANNEL_CONDITION are adjacent values, 3000 and 3001.
        /// </summary>
        public static int MAX_GRAPH_CONDITION
        {
            get
            {
                return 3000;
            }
        }
		
        public static int MAX_CHANNEL_CONDITION
        {
            get
            {
                return 3001;
            }
        }
		
        public static int NO_CHANNEL_CONFIGURED_FOR_SCAN
        {
            get
            {
                return 3002;
            }
        }

        public static int INVALID_SCAN_DATA_SET
        {
            get
            {
                return 3004;
            }
        }

        public static int INVALID_INSERT_QUERY
        {
            get
            {
                return 3005;
            }
        }
		
        /// <summary>
        /// ARG1 and ARG2 get separate codes, 3006 and 3007, so the value alone shows which argument
        /// was rejected. BOTH_ARG_CAN_NOT_CONSTANT (3008) reports on the pair as a whole.
        /// </summary>
        public static int INVALID_VIRTUAL_CHANNEL_ARG1
        {
            get
            {
                return 3006;
            }
        }
		
        public static int INVALID_VIRTUAL_CHANNEL_ARG2
        {
            get
            {
                return 3007;
            }
        }
		
        public static int BOTH_ARG_CAN_NOT_CONSTANT
        {
            get
            {
                return 3008;
            }
        }
		
        public static int GAGE_FACTOR_RANGE
        {
            get
            {
                return 3009;
            }
        }
		
        /// <summary>
        /// 3011 is declared before 3010; only the returned value matters, not the order of
        /// declaration.
        /// </summary>
        public static int OUTPUT_VOLTAGE_RANGE
        {
            get
            {
                return 3011;
            }
        }
		
        public static int SUPPLY_VOLTAGE_RANGE
        {
            get
            {
                return 3010;
            }
        }
		
        /// <summary>
        /// As with the virtual-channel argument codes, the two dependency codes are consecutive,
        /// 3012 and 3013, and their names differ only by the trailing digit.
        /// </summary>
        public static int COMPUTED_CHANNEL_HAVE_DEPENDENCY1
        {
            get
            {
                return 3012;
            }
        }
		
        public static int COMPUTED_CHANNEL_HAVE_DEPENDENCY2
        {
            get
            {
                return 3013;
            }
        }
		
        public static int VIRTUAL_CHANNEL_NOT_ALLOWDED
        {
            get
            {
                return 3014;
            }
        }
		
        public static int CONFIG_OVERWRITE_NOT_ALLOWDED
        {
            get
            {
                return 3015;
            }
        }
		
        /// <summary>
        /// 3016 is distinct from INVALID_VIRTUAL_CHANNEL_ARG2 (3007), so a zero second argument is
        /// reported apart from other second-argument failures.
        /// </summary>
        public static int ARG2_CANNOT_BE_ZERO
        {
            get
            {
                return 3016;
            }
        }
		
        public static int INPUT_NOT_IN_CORRECT_FORMAT
        {
            get
            {
                return 3017;
            }
        }
		
        /// <summary>
        /// Cancellation gets its own code, 3018, inside the channel configuration run rather than a
        /// value in a separate range.
        /// </summary>
        public static int CANCEL_OPERATION
        {
            get
            {
                return 3018;
            }
        }
		
        /// <summary>
        /// 3019 to 3022 cover four activities already in progress, one value each in this order:
        /// scan, download, data upload and configuration upload.
        /// </summary>
        public static int OPERATION_NOT_ALLOWDED_SCAN_IN_PROGRESS
        {
            get
            {
                return 3019;
            }
        }
		
        public static int OPERATION_NOT_ALLOWDED_DOWNLOAD_IN_PROGRESS
        {
            get
            {
                return 3020;
            }
        }
		
        public static int OPERATION_NOT_ALLOWDED_UPLOADDATA_IN_PROGRESS
        {
            get
            {
                return 3021;
            }
        }
		
        public static int OPERATION_NOT_ALLOWDED_UPLOADCONFIG_IN_PROGRESS
        {
            get
            {
                return 3022;
            }
        }
		
        /// <summary>
        /// It is declared after 3022 but returns 3003, which fills the gap between
        /// NO_CHANNEL_CONFIGURED_FOR_SCAN (3002) and INVALID_SCAN_DATA_SET (3004). With it in
        /// place, every value from 3000 to 3026 is used.
        /// </summary>
        public static int SCAN_NOT_STARTED_DUE_DATAUPLOAD
        {
            get
            {
                return 3003;
            }
        }
		
        /// <summary>
        /// 3333 stands apart from the 3000-3026 run so it cannot meet codes added to that run.
        /// </summary>
        public static int COMPUTED_CHANNEL_LIMIT_CROSSED
        {
            get
            {
                return 3333;
            }
        }

        /*---------------------------------------------
         | Validation and Ref. Selection error = 3023-3030.      |
         ---------------------------------------------*/
        public static int REF_UNIT_NOT_PRESENT
        {
            // This group continues the channel run directly, with 3023 following 3022. It uses
            // 3023 to 3026 of the 3023-3030 range the banner names, which leaves 3027 to 3030
            // free.
            get
            {
                return 3023;
            }
        }
		
        public static int VALID_REF_UNIT_NOT_PRESENT
        {
            get
            {
                return 3024;
            }
        }
		
        public static int VALID_REF_DATA_VALUE_NOT_PRESENT
        {
            get
            {
                return 3025;
            }
        }

        /// <summary>
        /// 3026 sits under the validation banner, not in a range of its own for memory problems.
        /// </summary>
        public static int ERROR_LOW_MEMORY
        {
            get
            {
                return 3026;
            }
        }
		
        /// <summary>
        /// 9999 is a fixed value outside every named range.
        /// </summary>
        public static int EXCEPTION_OCCURED_AND_HANDLED
        {
            get
            {
                return 9999;
            }
        }
		
        /// <summary>
        /// The database codes 1001 and 1002 lie below every banner range in this class, between
        /// ACAL_ERROR (700) and CONFIG_FILE_NOT_REGISTERED (2000).
        /// </summary>
        public static int DB_CREATION_FAILED
        {
            get
            {
                return 1001;
            }
        }
		
        public static int DB_FILEPATH_INVALID
        {
            get
            {
                return 1002;
            }
        }
		
        /// <summary>
        /// 301 is the smallest positive code here, below IO_LIB_NOT_INSTALL (551) and ACAL_ERROR
        /// (700).
        /// </summary>
        public static int SWITCHMODULE_NOTPRESENT
        {
            get
            {
                return 301;
            }
        }


        /*---------------------------------------------
         | DataLog 1.0 Error Codes (4000-4010).        |
         ---------------------------------------------*/
        public static int DL1_NOT_INSTALL
        {
            // The DL1 codes occupy 4000 to 4010 without gaps, one per name in declaration order.
            get
            {
                return 4000;
            }
        }
		
        public static int DL1_SETUP_NOTAVAILABLE
        {
            get
            {
                return 4001;
            }
        }
		
        public static int DL1_COULD_NOT_LOCK
        {
            get
            {
                return 4002;
            }
        }
		
        public static int DL1_NOT_ABLE_TO_READ_CONTENT
        {
            get
            {
                return 4003;
            }
        }
		
        public static int DL1_NOT_ABLE_TO_RETERIVE_DATA
        {
            get
            {
                return 4004;
            }
        }
		
        public static int DL1_NOT_A_COMPOUND_FILE
        {
            get
            {
                return 4005;
            }
        }
		
        public static int DL1_NOT_A_CORRECT_FILE_TYPE
        {
            get
            {
                return 4006;
            }
        }
		
        public static int DL1_NOT_ABLE_OPEN_ROOT_STORAGE
        {
            get
            {
                return 4007;
            }
        }
		
        public static int DL1_CONTAIN_NO_DATA
        {
            get
            {
                return 4008;
            }
        }

        public static int DL1_NOT_ABLE_TO_RETERIVE_CONTENT
        {
            get
            {
                return 4009;
            }
        }
		
        /// <summary>
        /// 4010 is also the first value of the DataLog 2.0 banner range, and
        /// DL2_SETUP_VERSION_NOT_SUPPORTED returns the same 4010.
        /// </summary>
        public static int DL1_SETUP_VERSION_NOT_SUPPORTED
        {
            get
            {
                return 4010;
            }
        }

        /*---------------------------------------------
         | DataLog 2.0 Error Codes (4010-4099).        |
         ---------------------------------------------*/
        public static int DL2_NOT_INSTALL
        {
            // Only the first three DL2 codes, 4020 to 4022, have values of their own; no code uses
            // 4011 to 4019.
            get
            {
                return 4020;
            }
        }
		
        public static int DL2_SETUP_NOTAVAILABLE
        {
            get
            {
                return 4021;
            }
        }
		
        public static int DL2_FAILURE_IMPORTING_FILE
        {
            get
            {
                return 4022;
            }
        }
		
        /// <summary>
        /// From here to DL2_SETUP_VERSION_NOT_SUPPORTED, each DL2 code returns the same value as
        /// its DL1 namesake, 4002 through 4010. Comparing a result against either name gives the
        /// same answer, and the value alone does not show which data log version it came from.
        /// </summary>
        public static int DL2_COULD_NOT_LOCK
        {
            get
            {
                return 4002;
            }
        }
		
        public static int DL2_NOT_ABLE_TO_READ_CONTENT
        {
            get
            {
                return 4003;
            }
        }
		
        public static int DL2_NOT_ABLE_TO_RETERIVE_DATA
        {
            get
            {
                return 4004;
            }
        }
		
        public static int DL2_NOT_A_COMPOUND_FILE
        {
            get
            {
                return 4005;
            }
        }
		
        public static int DL2_NOT_A_CORRECT_FILE_TYPE
        {
            get
            {
                return 4006;
            }
        }
		
        public static int DL2_NOT_ABLE_OPEN_ROOT_STORAGE
        {
            get
            {
                return 4007;
            }
        }
		
        public static int DL2_CONTAIN_NO_DATA
        {
            get
            {
                return 4008;
            }
        }

        public static int DL2_NOT_ABLE_TO_RETERIVE_CONTENT
        {
            get
            {
                return 4009;
            }
        }
		
        public static int DL2_SETUP_VERSION_NOT_SUPPORTED
        {
            get
            {
                return 4010;
            }
        }

        /*---------------------------------------------
         | Win32 Error Codes 4100 - 4199               |
         ---------------------------------------------*/
        public static int HR_E_UNEXPECTED
        {
            // These codes count up from 4100 by one per name. They are small positive ints, not
            // the HRESULT values their names refer to, so a raw HRESULT for the named condition
            // will not equal the code here.
            get
            {
                return 4100;
            }
        }
		
        public static int HR_E_NOTIMPL
        {
            get
            {
                return 4101;
            }
        }
		
        public static int HR_E_OUTOFMEMORY
        {
            get
            {
                return 4102;
            }
        }
		
        public static int HR_E_INVALIDARG
        {
            get
            {
                return 4103;
            }
        }
		
        public static int HR_E_NOINTERFACE
        {
            get
            {
                return 4104;
            }
        }
		
        public static int HR_E_POINTER
        {
            get
            {
                return 4105;
            }
        }
		
        public static int HR_E_HANDLE
        {
            get
            {
                return 4106;
            }
        }
		
        public static int HR_E_ABORT
        {
            get
            {
                return 4107;
            }
        }
		
        public static int HR_E_FAIL
        {
            get
            {
                return 4108;
            }
        }
		
        public static int HR_E_ACCESSDENIED
        {
            get
            {
                return 4109;
            }
        }
		
        /// <summary>
        /// S_FALSE names a success result, yet it gets a code, 4110, in the same run as the
        /// failures.
        /// </summary>
        public static int HR_S_FALSE
        {
            get
            {
                return 4110;
            }
        }

        /*** STG failure codes */
        public static int HR_STG_E_FILENOTFOUND
        {
            // The storage codes carry on from 4111, with no gap after HR_S_FALSE.
            get
            {
                return 4111;
            }
        }
		
        public static int HR_STG_E_ACCESSDENIED
        {
            get
            {
                return 4112;
            }
        }
		
        public static int HR_STG_E_LOCKVIOLATION
        {
            get
            {
                return 4113;
            }
        }
		
        public static int HR_STG_E_SHAREVIOLATION
        {
            get
            {
                return 4114;
            }
        }
		
        public static int HR_STG_E_FILEALREADYEXISTS
        {
            get
            {
                return 4115;
            }
        }
		
        public static int HR_STG_E_TOOMANYOPENFILES
        {
            get
            {
                return 4116;
            }
        }
		
        public static int HR_STG_E_INSUFFICIENTMEMORY
        {
            get
            {
                return 4117;
            }
        }
		
        public static int HR_STG_E_INVALIDNAME
        {
            get
            {
                return 4118;
            }
        }
		
        public static int HR_STG_E_INVALIDPOINTER
        {
            get
            {
                return 4119;
            }
        }
		
        public static int HR_STG_E_INVALIDFLAG
        {
            get
            {
                return 4120;
            }
        }
		
        public static int HR_STG_E_INVALIDFUNCTION
        {
            get
            {
                return 4121;
            }
        }
		
        public static int HR_STG_E_OLDFORMAT
        {
            get
            {
                return 4122;
            }
        }
		
        public static int HR_STG_E_NOTSIMPLEFORMAT
        {
            get
            {
                return 4123;
            }
        }
		
        public static int HR_STG_E_OLDDLL
        {
            get
            {
                return 4124;
            }
        }
		
        public static int HR_STG_E_PATHNOTFOUND
        {
            get
            {
                return 4125;
            }
        }
		
        /// <summary>
        /// HR_E_PENDING lacks the STG prefix but still takes the next value, 4126. It sits inside
        /// the storage run, between HR_STG_E_PATHNOTFOUND and HR_STG_E_INVALIDPARAMETER.
        /// </summary>
        public static int HR_E_PENDING
        {
            get
            {
                return 4126;
            }
        }
		
        public static int HR_STG_E_INVALIDPARAMETER
        {
            get
            {
                return 4127;
            }
        }
		
        public static int HR_STG_E_REVERTED
        {
            get
            {
                return 4128;
            }
        }
        // STG non-error HRESULT values
		
        public static int HR_STG_S_CONVERTED
        {
            // Like HR_S_FALSE, this non-error result gets an ordinary positive code, 4129, so
            // success and failure cannot be told apart by sign in this range.
            get
            {
                return 4129;
            }
        }
		
        /// <summary>
        /// 4130 follows straight after the last storage code.
        /// </summary>
        public static int INVALID_OWNER_NAME
        {
            get
            {
                return 4130;
            }
        }

        /*---------------------------------------------
         |  Instrument run time errors Base 6000       |
         ---------------------------------------------*/

        /*---------------------------------------------
           |  Instrument load time errors Base 7000    |
           ---------------------------------------------*/

        /*---------------------------------------------
          |  Instrument communication layer Base 255646|
          ---------------------------------------------*/

        /*---------------------------------------------
          |  Extended Instrument communication layer Base -2147228200 |
          ---------------------------------------------*/

        /*---------------------------------------------
         | Exception from engine and visaio libs       |
         ---------------------------------------------*/
        public static int UNABLE_OPEN_COOMUNICATION
        {
            // The codes declared after the four Base banners are 5901 to 5903, all below every
            // base value.
            get
            {
                return 5901;
            }
        }
		
        public static int UNABLE_COMMUNICATE
        {
            get
            {
                return 5902;
            }
        }
		
        public static int COMMUNICATION_ERROR
        {
            get
            {
                return 5903;
            }
        }

        /**--------------------------------------------
        Instrument related detection errors 5801 to 5899
         ----------------------------------------------*/
        public static int INSTRUMENT_NOT_SUPPORTED
        {
            // 5801 to 5803 are the only codes inside the 5801-5899 range this banner names.
            get
            {
                return 5801;
            }
        }
		
        public static int SCANMODULE_NOT_SUPPORTED
        {
            get
            {
                return 5802;
            }
        }
		
        public static int MODULE_NOT_MATCHED
        {
            get
            {
                return 5803;
            }
        }

        /// <summary>
        /// The VISA codes 5701 to 5703 follow the detection group in source order but lie below its
        /// 5801-5899 range.
        /// </summary>
        public static int VISA_INSTANCE_NOTCREATED
        {
            get
            {
                return 5701;
            }
        }
		
        public static int VISA_AGILENT_UNABLETOCREATE
        {
            get
            {
                return 5702;
            }
        }
		
        public static int VISA_NI_UNABLETOCREATE
        {
            get
            {
                return 5703;
            }
        }

        /*---------------------------------------------
        | Instrument Driver/App layer errors 5001-5012  |
        ---------------------------------------------*/

        public static int UNSUPPORTED_FUNC_TYPE
        {
            get
            {
                return 5001;
            }
        }
		
        public static int UNSUPPORTED_RANG_VAL
        {
            get
            {
                return 5002;
            }
        }
		
        public static int UNSUPPORTED_RESOL_VAL
        {
            get
            {
                return 5003;
            }
        }
		
        public static int UNSUPPORTED_ALARM_SEL
        {
            get
            {
                return 5004;
            }
        }
		
        /// <summary>
        /// 5005 and 5008 are separate from the VISA codes 5701 to 5703, so a test for any
        /// VISA-related failure has to compare against both groups.
        /// </summary>
        public static int ERROR_UNABLE_GET_VISA_RESOURCES
        {
            get
            {
                return 5005;
            }
        }
		
        public static int ERROR_UNABLE_GET_REGISTRY_DETAIL
        {
            get
            {
                return 5006;
            }
        }

        public static int INCORRECT_MODULE_NAME
        {
            get
            {
                return 5007;
            }
        }
		
        public static int ERROR_UNABLE_CREATE_VISA_SESSION
        {
            get
            {
                return 5008;
            }
        }
		
        public static int NO_INSTRUMENT_FOUND
        {
            get
            {
                return 5009;
            }
        }
		
        public static int UNCOMPATIBLE_SLOT
        {
            get
            {
                return 5010;
            }
        }
		
        public static int IDN_FAILED
        {
            get
            {
                return 5011;
            }
        }

        /// <summary>
        /// The group jumps from 5011 to 5013, so 5012 is unused even though the banner ends its
        /// range there. 5013 and 5014 fall past that range.
        /// </summary>
        public static int EMPTY_INSTRUMENT_SLOT
        {
            get
            {
                return 5013;
            }
        }
		
        public static int INSTRUMENT_RESET_AFTERDOWNLOAD
        {
            get
            {
                return 5014;
            }
        }

        /// <summary>
        /// 5904 is declared apart from 5901 to 5903 but is numerically next to them, so a range
        /// check over 5901 to 5903 alone would leave it out.
        /// </summary>
        public static int SCAN_STOPPED_BYEXTERN
        {
            get
            {
                return 5904;
            }
        }

        /// <summary>
        /// The four *_BASE values are starting points that match the banners above: 6000, 7000,
        /// 255646 and -2147228200.
        /// </summary>
        public static int EXECUTION_ERROR_BASE
        {
            get
            {
                return 6000;
            }
        }
		
        /// <summary>
        /// 6000 and 7000 are 1000 apart and no named code falls between them, so a value in that
        /// span matches none of the fixed codes here.
        /// </summary>
        public static int INSTRUMENT_ERROR_BASE
        {
            get
            {
                return 7000;
            }
        }
		
        /// <summary>
        /// 255646 is larger than every other code in this class, so no fixed code can be mistaken
        /// for a value at or above this base.
        /// </summary>
        public static int VISACOM_ERROR_BASE
        {
            get
            {
                return 255646;
            }
        }
		
        /// <summary>
        /// -2147228200 fits in int because it is above int.MinValue (-2147483648). The room left
        /// below it is 255448, so in an unchecked context subtracting more than that wraps to a
        /// large positive value.
        /// </summary>
        public static int EXTVISACOM_ERROR_BASE
        {
            // It is the most negative value here, far below -20002, the lowest of the fixed codes.
            get
            {
                return -2147228200;
            }
        }
		
        /// <summary>
        /// -1 is the catch-all code, distinct from every named code.
        /// </summary>
        public static int UNIDENTIFIED_ERROR
        {
            get
            {
                return -1;
            }
        }
		
        /// <summary>
        /// 8000 lies above both EXECUTION_ERROR_BASE and INSTRUMENT_ERROR_BASE and under no banner.
        /// It is the only fixed code between 7000 and 9999.
        /// </summary>
        public static int MINRESOLUTION_ERROR
        {
            get
            {
                return 8000;
            }
        }
		
        /// <summary>
        /// 700 is declared last but lies low among the positive codes, between IO_LIB_NOT_INSTALL
        /// (551) and DB_CREATION_FAILED (1001). Values here do not follow declaration order, so a
        /// new code added at the end can take any free number.
        /// </summary>
        public static int ACAL_ERROR
        {
            get
            {
                return 700;
            }
        }

        #endregion
    }
}
