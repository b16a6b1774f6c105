/*
 * Declares native entry points and constants for Windows driver and device installation. They
 * cover reading INF files, queueing and committing file copies, enumerating devices, drivers and
 * interfaces, reading and writing device properties, and releasing the handles these calls
 * produce. A caller usually opens a handle with one function, queries or changes it with others,
 * and releases it with its paired close or destroy function from the same class, such as
 * SetupOpenInfFile then SetupCloseInfFile, or SetupDiGetClassDevs then
 * SetupDiDestroyDeviceInfoList. Every import binds by exact entry-point name and loads its DLL
 * only from System32, and text parameters of the W entry points are UTF-16. The class holds only
 * constants and extern declarations, so all state lives in the native handles and structures the
 * caller owns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Windows.Win32.Devices.DeviceAndDriverInstallation;
using Windows.Win32.Devices.Properties;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.System.Diagnostics.Debug;
using Windows.Win32.System.Registry;
using Windows.Win32.UI.Controls;
using Windows.Win32.UI.WindowsAndMessaging;

namespace Windows.Win32
{
    /// <content>
    /// Contains the PInvoke methods class.
    /// </content>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.106+a37a0b4b70")]
    internal static partial class PInvoke
    {
        /// <summary>
        /// INFO_BASE and INFO_PASSED_MAIN_CONTROL hold the same value, so both cannot be case
        /// labels in one switch statement. From there the series rises by exactly one per name
        /// through INFO_ENTERING_PHASE_V.
        /// </summary>
        internal const uint INFO_BASE = 3222229249;

        /// <summary>
        /// These values are all above int.MaxValue, so an unchecked cast to int turns them
        /// negative: 3222229249 - 4294967296 = -1072738047. Comparisons against an int-typed field
        /// must cast back to uint first, or they will never match.
        /// </summary>
        internal const uint INFO_PASSED_MAIN_CONTROL = 3222229249;

        internal const uint INFO_ENTERING_PHASE_I_VALIDATION = 3222229250;

        internal const uint INFO_ENTERING_PHASE_I = 3222229251;

        internal const uint INFO_PCP_PATH = 3222229252;

        internal const uint INFO_TEMP_DIR = 3222229253;

        internal const uint INFO_SET_OPTIONS = 3222229254;

        internal const uint INFO_PROPERTY = 3222229255;

        internal const uint INFO_ENTERING_PHASE_II = 3222229256;

        internal const uint INFO_ENTERING_PHASE_III = 3222229257;

        internal const uint INFO_ENTERING_PHASE_IV = 3222229258;

        internal const uint INFO_ENTERING_PHASE_V = 3222229259;

        /// <summary>
        /// The series jumps here: INFO_GENERATING_METADATA is six above INFO_ENTERING_PHASE_V
        /// (3222229259 + 6 = 3222229265), and from here it again rises by one per name through
        /// INFO_SUCCESSFUL_PATCH_CREATION. Code that walks the range by incrementing will hit
        /// values with no name in the gap.
        /// </summary>
        internal const uint INFO_GENERATING_METADATA = 3222229265;

        internal const uint INFO_TEMP_DIR_CLEANUP = 3222229266;

        internal const uint INFO_PATCHCACHE_FILEINFO_FAILURE = 3222229267;

        internal const uint INFO_PATCHCACHE_PCI_READFAILURE = 3222229268;

        internal const uint INFO_PATCHCACHE_PCI_WRITEFAILURE = 3222229269;

        internal const uint INFO_USING_USER_MSI_FOR_PATCH_TABLES = 3222229270;

        internal const uint INFO_SUCCESSFUL_PATCH_CREATION = 3222229271;

        /// <summary>
        /// INFINITE is uint.MaxValue (4294967295), the no-timeout value for wait calls, and an
        /// unchecked cast to int gives -1. It shares its value with INFO_NOT_AVAILABLE, so a test
        /// against one also matches the other.
        /// </summary>
        internal const uint INFINITE = 4294967295;

        /// <summary>
        /// The INFO_CLASS_* values step by 256 (256, 512, 768), which leaves the low eight bits
        /// clear. The INFO_TYPE_* values below reuse the same three numbers, so a bare number
        /// cannot show whether it came from the class group or the type group.
        /// </summary>
        internal const uint INFO_CLASS_GENERIC = 256;

        internal const uint INFO_CLASS_PROTOCOL = 512;

        internal const uint INFO_CLASS_IMPLEMENTATION = 768;

        internal const uint INFO_TYPE_PROVIDER = 256;

        internal const uint INFO_TYPE_ADDRESS_OBJECT = 512;

        internal const uint INFO_TYPE_CONNECTION = 768;

        /// <summary>
        /// A plain uint of 1024. When used as a character count for a UTF-16 buffer it corresponds
        /// to 2048 bytes.
        /// </summary>
        internal const uint INFOTIPSIZE = 1024;

        /// <summary>
        /// INFOMASK_NONE is zero, so ORing it into a mask changes nothing and (mask &amp;
        /// INFOMASK_NONE) != 0 is never true. To test for "no bits set", compare the whole mask
        /// with it instead.
        /// </summary>
        internal const uint INFOMASK_NONE = 0;

        /// <summary>
        /// Each INFOMASK value is a single bit, so they combine with |. For example,
        /// INFOMASK_QUERY_CAND | INFOMASK_HIDE_CAND = 0x1 | 0x20000 = 0x20001, and each bit is then
        /// tested separately with &amp;.
        /// </summary>
        internal const uint INFOMASK_QUERY_CAND = 0x1;

        internal const uint INFOMASK_APPLY_CAND = 0x2;

        internal const uint INFOMASK_APPLY_CAND_EX = 0x4;

        /// <summary>
        /// The second group starts at bit 16 (0x10000) and the first group ends at 0x4, so a mask
        /// can hold members of both groups without any overlap.
        /// </summary>
        internal const uint INFOMASK_STRING_FIX = 0x10000;

        internal const uint INFOMASK_HIDE_CAND = 0x20000;

        internal const uint INFOMASK_BLOCK_CAND = 0x40000;

        /// <summary>
        /// With INFINFO_INF_SPEC_IS_HINF as SearchControl, the void* InfSpec argument of
        /// SetupGetInfInformation must be an open INF handle from SetupOpenInfFile. With every
        /// other INFINFO value it must point at a null-terminated UTF-16 name.
        /// </summary>
        internal const uint INFINFO_INF_SPEC_IS_HINF = 0x1;

        /// <summary>
        /// With this value InfSpec is taken as a full path, and no directory search is made for it.
        /// </summary>
        internal const uint INFINFO_INF_NAME_IS_ABSOLUTE = 0x2;

        /// <summary>
        /// The INFINFO values run 1 through 5 and are not independent bits: INFINFO_DEFAULT_SEARCH
        /// (3) equals 0x1 | 0x2 numerically. So exactly one of them is passed as SearchControl, and
        /// ORing two produces a different member instead of a combination.
        /// </summary>
        internal const uint INFINFO_DEFAULT_SEARCH = 0x3;

        /// <summary>
        /// Same search as INFINFO_DEFAULT_SEARCH but with the two default locations tried in the
        /// opposite order, so when a name exists in both places the other copy is found.
        /// </summary>
        internal const uint INFINFO_REVERSE_DEFAULT_SEARCH = 0x4;

        /// <summary>
        /// Searches a list of directories rather than only the default locations. A name that is
        /// only present in the default places can therefore still be found, as long as those places
        /// are on the list.
        /// </summary>
        internal const uint INFINFO_INF_PATH_LIST_SEARCH = 0x5;

        /// <summary>
        /// INF section and key names. SetupAPI matches section and key names without regard to
        /// case, so an INF line spelled "configpriority" is still found when this string is passed
        /// as the Key of SetupFindFirstLine.
        /// </summary>
        internal const string INFSTR_KEY_CONFIGPRIORITY = "ConfigPriority";

        /// <summary>
        /// Value tokens that can follow a ConfigPriority key. They are read as fields with
        /// SetupGetStringField, and comparing them ignoring case accepts whatever spelling the INF
        /// uses.
        /// </summary>
        internal const string INFSTR_CFGPRI_HARDWIRED = "HARDWIRED";

        internal const string INFSTR_CFGPRI_DESIRED = "DESIRED";

        internal const string INFSTR_CFGPRI_NORMAL = "NORMAL";

        internal const string INFSTR_CFGPRI_SUBOPTIMAL = "SUBOPTIMAL";

        internal const string INFSTR_CFGPRI_DISABLED = "DISABLED";

        internal const string INFSTR_CFGPRI_RESTART = "RESTART";

        internal const string INFSTR_CFGPRI_REBOOT = "REBOOT";

        internal const string INFSTR_CFGPRI_POWEROFF = "POWEROFF";

        internal const string INFSTR_CFGPRI_HARDRECONFIG = "HARDRECONFIG";

        internal const string INFSTR_CFGPRI_FORCECONFIG = "FORCECONFIG";

        /// <summary>
        /// Configuration-type tokens. They are plain field text rather than section names, so they
        /// are compared with field values rather than passed to the section lookups.
        /// </summary>
        internal const string INFSTR_CFGTYPE_BASIC = "BASIC";

        internal const string INFSTR_CFGTYPE_FORCED = "FORCED";

        internal const string INFSTR_CFGTYPE_OVERRIDE = "OVERRIDE";

        /// <summary>
        /// Resource-configuration keys. The shorter INFSTR_KEY_IO, INFSTR_KEY_MEM, INFSTR_KEY_IRQ
        /// and INFSTR_KEY_DMA further down are different strings, and SetupFindFirstLine matches
        /// whole keys, so "IOConfig" never finds a line keyed "IO".
        /// </summary>
        internal const string INFSTR_KEY_MEMCONFIG = "MemConfig";

        internal const string INFSTR_KEY_MEMLARGECONFIG = "MemLargeConfig";

        internal const string INFSTR_KEY_IOCONFIG = "IOConfig";

        internal const string INFSTR_KEY_IRQCONFIG = "IRQConfig";

        internal const string INFSTR_KEY_DMACONFIG = "DMAConfig";

        internal const string INFSTR_KEY_PCCARDCONFIG = "PcCardConfig";

        internal const string INFSTR_KEY_MFCARDCONFIG = "MfCardConfig";

        /// <summary>
        /// Class-install section names. Like other install sections they can carry a platform
        /// suffix, such as "ClassInstall32.NTAMD64", which SetupDiGetActualSectionToInstall
        /// resolves.
        /// </summary>
        internal const string INFSTR_SECT_CLASS_INSTALL = "ClassInstall";

        internal const string INFSTR_SECT_CLASS_INSTALL_32 = "ClassInstall32";

        /// <summary>
        /// Worked decoration: INFSTR_SECT_DEFAULT_INSTALL + "." + INFSTR_PLATFORM_NTAMD64 gives
        /// "DefaultInstall.NTAMD64". If the INF has that section, SetupDiGetActualSectionToInstall
        /// on an x64 system returns it and sets Extension to point at ".NTAMD64" inside the
        /// returned buffer.
        /// </summary>
        internal const string INFSTR_SECT_DEFAULT_INSTALL = "DefaultInstall";

        internal const string INFSTR_SECT_DEFAULT_UNINSTALL = "DefaultUninstall";

        internal const string INFSTR_SECT_INTERFACE_INSTALL_32 = "InterfaceInstall32";

        /// <summary>
        /// Section read by SetupQueryInfVersionInformation. INFSTR_KEY_PROVIDER,
        /// INFSTR_KEY_SIGNATURE, INFSTR_KEY_CATALOGFILE and the class keys that follow can all be
        /// passed as its Key argument.
        /// </summary>
        internal const string INFSTR_SECT_VERSION = "Version";

        internal const string INFSTR_KEY_PROVIDER = "Provider";

        internal const string INFSTR_KEY_SIGNATURE = "Signature";

        internal const string INFSTR_KEY_DRIVERSET = "DriverSet";

        /// <summary>
        /// INFSTR_KEY_HARDWARE_CLASS and INFSTR_KEY_CLASS below both hold "Class", and
        /// INFSTR_KEY_HARDWARE_CLASSGUID and INFSTR_KEY_CLASSGUID both hold "ClassGUID". Either
        /// constant of a pair finds the same INF line.
        /// </summary>
        internal const string INFSTR_KEY_HARDWARE_CLASS = "Class";

        internal const string INFSTR_KEY_HARDWARE_CLASSGUID = "ClassGUID";

        internal const string INFSTR_KEY_NOSETUPINF = "NoSetupInf";

        internal const string INFSTR_KEY_FROMINET = "FromINet";

        internal const string INFSTR_KEY_CATALOGFILE = "CatalogFile";

        /// <summary>
        /// Version-section key. It is looked up like any other key there, so absence shows up as a
        /// failed lookup rather than as an empty string.
        /// </summary>
        internal const string INFSTR_KEY_PNPLOCKDOWN = "PnpLockDown";

        internal const string INFSTR_KEY_EXTENSIONID = "ExtensionId";

        /// <summary>
        /// Each line of this section names a models section. SetupDiGetActualModelsSection takes an
        /// INFCONTEXT positioned on one of these lines and returns the platform-decorated models
        /// section name to search next.
        /// </summary>
        internal const string INFSTR_SECT_MFG = "Manufacturer";

        internal const string INFSTR_SECT_TARGETCOMPUTERS = "TargetComputers";

        internal const string INFSTR_SECT_EXTENSIONCONTRACTS = "ExtensionContracts";

        internal const string INFSTR_KEY_CLASS = "Class";

        internal const string INFSTR_KEY_CLASSGUID = "ClassGUID";

        /// <summary>
        /// "Restart" and "Reboot" differ from INFSTR_CFGPRI_RESTART and INFSTR_CFGPRI_REBOOT only
        /// in case. An ordinal comparison tells them apart, while a case-insensitive one treats
        /// them as equal.
        /// </summary>
        internal const string INFSTR_RESTART = "Restart";

        internal const string INFSTR_REBOOT = "Reboot";

        /// <summary>
        /// Keys of a service-install section, the kind of section
        /// SetupInstallServicesFromInfSection processes. Reading one by hand means
        /// SetupFindFirstLine with the section name plus one of these keys, then field 1 through
        /// SetupGetStringField or SetupGetIntField.
        /// </summary>
        internal const string INFSTR_KEY_DISPLAYNAME = "DisplayName";

        internal const string INFSTR_KEY_SERVICETYPE = "ServiceType";

        internal const string INFSTR_KEY_STARTTYPE = "StartType";

        internal const string INFSTR_KEY_ERRORCONTROL = "ErrorControl";

        internal const string INFSTR_KEY_SERVICEBINARY = "ServiceBinary";

        internal const string INFSTR_KEY_LOADORDERGROUP = "LoadOrderGroup";

        internal const string INFSTR_KEY_DEPENDENCIES = "Dependencies";

        internal const string INFSTR_KEY_REQUIREDPRIVILEGES = "RequiredPrivileges";

        internal const string INFSTR_KEY_STARTNAME = "StartName";

        internal const string INFSTR_KEY_SECURITY = "Security";

        internal const string INFSTR_KEY_DESCRIPTION = "Description";

        internal const string INFSTR_KEY_SERVICESIDTYPE = "ServiceSidType";

        internal const string INFSTR_KEY_DELAYEDAUTOSTART = "DelayedAutoStart";

        /// <summary>
        /// Service trigger keys. INFSTR_KEY_ACTION here and INFSTR_KEY_FAILURE_ACTION below hold
        /// the same text, so a lookup only tells them apart by which section the search starts in.
        /// </summary>
        internal const string INFSTR_KEY_TRIGGER_TYPE = "TriggerType";

        internal const string INFSTR_KEY_ACTION = "Action";

        internal const string INFSTR_KEY_SUB_TYPE = "SubType";

        internal const string INFSTR_KEY_DATA_ITEM = "DataItem";

        internal const string INFSTR_KEY_RESET_PERIOD = "ResetPeriod";

        internal const string INFSTR_KEY_NON_CRASH_FAILURES = "NonCrashFailures";

        /// <summary>
        /// Same text as INFSTR_KEY_ACTION ("Action"). A SetupFindNextMatchLine loop over a section
        /// returns lines of either meaning, so the section being searched decides which one is
        /// read.
        /// </summary>
        internal const string INFSTR_KEY_FAILURE_ACTION = "Action";

        /// <summary>
        /// Provider and channel keys. INFSTR_KEY_CHANNEL_ENABLED and INFSTR_KEY_ENABLED further
        /// down share the text "Enabled", so which one applies again depends on the section
        /// searched.
        /// </summary>
        internal const string INFSTR_KEY_PROVIDER_NAME = "ProviderName";

        internal const string INFSTR_KEY_RESOURCE_FILE = "ResourceFile";

        internal const string INFSTR_KEY_MESSAGE_FILE = "MessageFile";

        internal const string INFSTR_KEY_PARAMETER_FILE = "ParameterFile";

        internal const string INFSTR_KEY_CHANNEL_ACCESS = "Access";

        internal const string INFSTR_KEY_CHANNEL_ISOLATION = "Isolation";

        internal const string INFSTR_KEY_CHANNEL_ENABLED = "Enabled";

        internal const string INFSTR_KEY_CHANNEL_VALUE = "Value";

        internal const string INFSTR_KEY_LOGGING_MAXSIZE = "LoggingMaxSize";

        internal const string INFSTR_KEY_LOGGING_RETENTION = "LoggingRetention";

        internal const string INFSTR_KEY_LOGGING_AUTOBACKUP = "LoggingAutoBackup";

        /// <summary>
        /// INFSTR_KEY_START ("Start") and INFSTR_KEY_STARTTYPE ("StartType") are different keys.
        /// Because lookups match whole keys, searching for one never returns a line of the other.
        /// </summary>
        internal const string INFSTR_KEY_START = "Start";

        internal const string INFSTR_KEY_BUFFER_SIZE = "BufferSize";

        internal const string INFSTR_KEY_CLOCK_TYPE = "ClockType";

        internal const string INFSTR_KEY_DISABLE_REALTIME_PERSISTENCE = "DisableRealtimePersistence";

        internal const string INFSTR_KEY_FILE_NAME = "FileName";

        internal const string INFSTR_KEY_FILE_MAX = "FileMax";

        internal const string INFSTR_KEY_FLUSH_TIMER = "FlushTimer";

        internal const string INFSTR_KEY_LOG_FILE_MODE = "LogFileMode";

        internal const string INFSTR_KEY_MAX_FILE_SIZE = "MaxFileSize";

        internal const string INFSTR_KEY_MAXIMUM_BUFFERS = "MaximumBuffers";

        internal const string INFSTR_KEY_MINIMUM_BUFFERS = "MinimumBuffers";

        internal const string INFSTR_KEY_ENABLED = "Enabled";

        internal const string INFSTR_KEY_ENABLE_FLAGS = "EnableFlags";

        internal const string INFSTR_KEY_ENABLE_LEVEL = "EnableLevel";

        internal const string INFSTR_KEY_ENABLE_PROPERTY = "EnableProperty";

        internal const string INFSTR_KEY_MATCH_ANY_KEYWORD = "MatchAnyKeyword";

        internal const string INFSTR_KEY_MATCH_ALL_KEYWORD = "MatchAllKeyword";

        /// <summary>
        /// Detection section names. The dot is part of the literal name, so the whole string is
        /// passed as Section. Splitting it at the dot would instead look like a base section with a
        /// platform suffix.
        /// </summary>
        internal const string INFSTR_SECT_DETMODULES = "Det.Modules";

        internal const string INFSTR_SECT_DETCLASSINFO = "Det.ClassInfo";

        internal const string INFSTR_SECT_MANUALDEV = "Det.ManualDev";

        internal const string INFSTR_SECT_AVOIDCFGSYSDEV = "Det.AvoidCfgSysDev";

        internal const string INFSTR_SECT_REGCFGSYSDEV = "Det.RegCfgSysDev";

        internal const string INFSTR_SECT_DEVINFS = "Det.DevINFs";

        internal const string INFSTR_SECT_AVOIDINIDEV = "Det.AvoidIniDev";

        internal const string INFSTR_SECT_AVOIDENVDEV = "Det.AvoidEnvDev";

        internal const string INFSTR_SECT_REGINIDEV = "Det.RegIniDev";

        internal const string INFSTR_SECT_REGENVDEV = "Det.RegEnvDev";

        internal const string INFSTR_SECT_HPOMNIBOOK = "Det.HPOmnibook";

        internal const string INFSTR_SECT_FORCEHWVERIFY = "Det.ForceHWVerify";

        internal const string INFSTR_SECT_DETOPTIONS = "Det.Options";

        /// <summary>
        /// BIOS-list section names. They are used whole as Section arguments, and they carry no
        /// platform suffix here.
        /// </summary>
        internal const string INFSTR_SECT_BADPNPBIOS = "BadPnpBios";

        internal const string INFSTR_SECT_GOODACPIBIOS = "GoodACPIBios";

        internal const string INFSTR_SECT_BADACPIBIOS = "BadACPIBios";

        internal const string INFSTR_SECT_BADROUTINGTABLEBIOS = "BadPCIIRQRoutingTableBios";

        internal const string INFSTR_SECT_BADPMCALLBIOS = "BadProtectedModeCallBios";

        internal const string INFSTR_SECT_BADRMCALLBIOS = "BadRealModeCallBios";

        internal const string INFSTR_SECT_MACHINEIDBIOS = "MachineIDBios";

        internal const string INFSTR_SECT_BADDISKBIOS = "BadDiskBios";

        internal const string INFSTR_SECT_BADDSBIOS = "BadDSBios";

        internal const string INFSTR_KEY_DETPARAMS = "Params";

        internal const string INFSTR_KEY_SKIPLIST = "SkipList";

        internal const string INFSTR_KEY_DETECTLIST = "DetectList";

        internal const string INFSTR_KEY_EXCLUDERES = "ExcludeRes";

        /// <summary>
        /// Install-section suffixes. An install section name joined with "." and one of these gives
        /// the subsection, for example "DefaultInstall" + "." + "Services" =
        /// "DefaultInstall.Services". With a platform decoration it becomes
        /// "DefaultInstall.NTAMD64.Services".
        /// </summary>
        internal const string INFSTR_SUBKEY_LOGCONFIG = "LogConfig";

        internal const string INFSTR_SUBKEY_DET = "Det";

        internal const string INFSTR_SUBKEY_FACTDEF = "FactDef";

        internal const string INFSTR_SUBKEY_POSSIBLEDUPS = "PosDup";

        internal const string INFSTR_SUBKEY_NORESOURCEDUPS = "NoResDup";

        internal const string INFSTR_SUBKEY_HW = "Hw";

        internal const string INFSTR_SUBKEY_CTL = "CTL";

        internal const string INFSTR_SUBKEY_SERVICES = "Services";

        internal const string INFSTR_SUBKEY_SOFTWARE = "Software";

        internal const string INFSTR_SUBKEY_INTERFACES = "Interfaces";

        internal const string INFSTR_SUBKEY_COINSTALLERS = "CoInstallers";

        internal const string INFSTR_SUBKEY_LOGCONFIGOVERRIDE = "LogConfigOverride";

        internal const string INFSTR_SUBKEY_WMI = "WMI";

        internal const string INFSTR_SUBKEY_EVENTS = "Events";

        internal const string INFSTR_SUBKEY_FILTERS = "Filters";

        /// <summary>
        /// Section whose keys are the next five constants. Each line names devices by ID, so values
        /// are read with SetupGetStringField from field 1 upward, with field 0 holding the key
        /// itself.
        /// </summary>
        internal const string INFSTR_CONTROLFLAGS_SECTION = "ControlFlags";

        internal const string INFSTR_KEY_COPYFILESONLY = "CopyFilesOnly";

        internal const string INFSTR_KEY_EXCLUDEFROMSELECT = "ExcludeFromSelect";

        internal const string INFSTR_KEY_ALWAYSEXCLUDEFROMSELECT = "AlwaysExcludeFromSelect";

        internal const string INFSTR_KEY_INTERACTIVEINSTALL = "InteractiveInstall";

        internal const string INFSTR_KEY_REQUESTADDITIONALSOFTWARE = "RequestAdditionalSoftware";

        /// <summary>
        /// Platform decorations that follow a dot after a section name. Because INF matching
        /// ignores case, "NTamd64" written in an INF matches INFSTR_PLATFORM_NTAMD64, even though
        /// the constants mix "NTx86" and "NTAMD64" spellings.
        /// </summary>
        internal const string INFSTR_PLATFORM_WIN = "Win";

        internal const string INFSTR_PLATFORM_NT = "NT";

        internal const string INFSTR_PLATFORM_NTX86 = "NTx86";

        internal const string INFSTR_PLATFORM_NTMIPS = "NTMIPS";

        internal const string INFSTR_PLATFORM_NTALPHA = "NTAlpha";

        internal const string INFSTR_PLATFORM_NTPPC = "NTPPC";

        internal const string INFSTR_PLATFORM_NTIA64 = "NTIA64";

        internal const string INFSTR_PLATFORM_NTAXP64 = "NTAXP64";

        internal const string INFSTR_PLATFORM_NTAMD64 = "NTAMD64";

        internal const string INFSTR_PLATFORM_NTARM = "NTARM";

        /// <summary>
        /// The last platform string. Decorated names are built the same way as for the others, e.g.
        /// "Manufacturer"-listed models section + ".NTARM64".
        /// </summary>
        internal const string INFSTR_PLATFORM_NTARM64 = "NTARM64";

        internal const string INFSTR_STRKEY_DRVDESC = "DriverDesc";

        internal const string INFSTR_DRIVERSELECT_SECTION = "DriverSelect";

        internal const string INFSTR_DRIVERSELECT_FUNCTIONS = "DriverSelectFunctions";

        /// <summary>
        /// Key read from the Version section with SetupQueryInfVersionInformation. Its value is
        /// returned as raw text, and any splitting into parts is left to the caller.
        /// </summary>
        internal const string INFSTR_DRIVERVERSION_SECTION = "DriverVer";

        internal const string INFSTR_SOFTWAREVERSION_SECTION = "SoftwareVersion";

        /// <summary>
        /// Legacy section names. They are passed whole to the section lookups like the other
        /// INFSTR_SECT_* values.
        /// </summary>
        internal const string INFSTR_SECT_CFGSYS = "ConfigSysDrivers";

        internal const string INFSTR_SECT_AUTOEXECBAT = "AutoexecBatDrivers";

        internal const string INFSTR_SECT_SYSINI = "SystemIniDrivers";

        internal const string INFSTR_SECT_SYSINIDRV = "SystemIniDriversLine";

        internal const string INFSTR_SECT_WININIRUN = "WinIniRunLine";

        /// <summary>
        /// Short keys. The I/O, memory, IRQ and DMA names here are distinct from the longer *Config
        /// keys above, so each needs its own lookup.
        /// </summary>
        internal const string INFSTR_KEY_PATH = "Path";

        internal const string INFSTR_KEY_NAME = "Name";

        internal const string INFSTR_KEY_IO = "IO";

        internal const string INFSTR_KEY_MEM = "Mem";

        internal const string INFSTR_KEY_IRQ = "IRQ";

        internal const string INFSTR_KEY_DMA = "DMA";

        /// <summary>
        /// Bus tokens and, below, risk tokens. These are field values rather than section or key
        /// names, so they are compared against text read with SetupGetStringField.
        /// </summary>
        internal const string INFSTR_BUS_ISA = "BUS_ISA";

        internal const string INFSTR_BUS_EISA = "BUS_EISA";

        internal const string INFSTR_BUS_MCA = "BUS_MCA";

        internal const string INFSTR_BUS_ALL = "BUS_ALL";

        /// <summary>
        /// Risk tokens form a second group of field values. Two tokens from different groups never
        /// compare equal because all the strings differ.
        /// </summary>
        internal const string INFSTR_RISK_NONE = "RISK_NONE";

        internal const string INFSTR_RISK_VERYLOW = "RISK_VERYLOW";

        internal const string INFSTR_RISK_BIOSROMRD = "RISK_BIOSROMRD";

        internal const string INFSTR_RISK_QUERYDRV = "RISK_QUERYDRV";

        internal const string INFSTR_RISK_SWINT = "RISK_SWINT";

        internal const string INFSTR_RISK_LOW = "RISK_LOW";

        internal const string INFSTR_RISK_DELICATE = "RISK_DELICATE";

        internal const string INFSTR_RISK_MEMRD = "RISK_MEMRD";

        internal const string INFSTR_RISK_IORD = "RISK_IORD";

        internal const string INFSTR_RISK_MEMWR = "RISK_MEMWR";

        internal const string INFSTR_RISK_IOWR = "RISK_IOWR";

        internal const string INFSTR_RISK_UNRELIABLE = "RISK_UNRELIABLE";

        internal const string INFSTR_RISK_VERYHIGH = "RISK_VERYHIGH";

        internal const string INFSTR_CLASS_SAFEEXCL = "SAFE_EXCL";

        /// <summary>
        /// Section name passed whole, like the other INFSTR_SECT_* values.
        /// </summary>
        internal const string INFSTR_SECT_DISPLAY_CLEANUP = "DisplayCleanup";

        /// <summary>
        /// Equal to uint.MaxValue and to INFINITE. Stored into a signed int field it reads as -1,
        /// so checks written against -1 and against this constant agree only when both sides use
        /// the same type.
        /// </summary>
        internal const uint INFO_NOT_AVAILABLE = 0xFFFFFFFF;

        /// <summary>
        /// Returns a WIN32_ERROR code directly instead of BOOL plus last error, so no SetLastError
        /// is needed. It closes keys from SetupDiOpenDevRegKey, SetupDiCreateDevRegKey,
        /// SetupDiOpenClassRegKey(Ex) and the interface-key calls. Those return
        /// INVALID_HANDLE_VALUE on failure rather than a null key, so check before closing.
        /// </summary>
        [DllImport("ADVAPI32.dll", EntryPoint = "RegCloseKey", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern WIN32_ERROR RegCloseKey(HKEY hKey);

        /// <summary>
        /// Declared without SetLastError, so Marshal.GetLastWin32Error afterwards reflects an
        /// earlier call. An image list obtained through SetupDiGetClassImageList is released with
        /// SetupDiDestroyClassImageList instead of this call.
        /// </summary>
        [DllImport("COMCTL32.dll", EntryPoint = "ImageList_Destroy", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL ImageList_Destroy(HIMAGELIST himl);

        /// <summary>
        /// Releases a page handle such as one from SetupDiGetWizardPage. Pages that were handed to
        /// a property sheet are destroyed along with that sheet, so only pages never added need
        /// this call.
        /// </summary>
        [DllImport("COMCTL32.dll", EntryPoint = "DestroyPropertySheetPage", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL DestroyPropertySheetPage(HPROPSHEETPAGE param0);

        /// <summary>
        /// Frees a GDI object. It reports only through its BOOL result, because the declaration
        /// does not capture the last error.
        /// </summary>
        [DllImport("GDI32.dll", EntryPoint = "DeleteObject", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL DeleteObject(HGDIOBJ ho);

        /// <summary>
        /// Wide-character entry point. It returns the number of characters written, not counting
        /// the terminator, and 0 on failure, with the error captured for Marshal.GetLastWin32Error;
        /// a 17-character message returns 17 but needs nSize of at least 18. With the
        /// allocate-buffer option, lpBuffer receives a pointer to a system-allocated buffer.
        /// Passing null Arguments together with the ignore-inserts option keeps it from reading
        /// insert values.
        /// </summary>
        [DllImport("KERNEL32.dll", EntryPoint = "FormatMessageW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint FormatMessage(FORMAT_MESSAGE_OPTIONS dwFlags, [global::System.Runtime.InteropServices.Optional] void* lpSource, uint dwMessageId, uint dwLanguageId, PWSTR lpBuffer, uint nSize, [global::System.Runtime.InteropServices.Optional] sbyte** Arguments);

        /// <summary>
        /// Closes a kernel handle. A false result leaves the error code available through
        /// Marshal.GetLastWin32Error because SetLastError is on.
        /// </summary>
        [DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL CloseHandle(HANDLE hObject);

        /// <summary>
        /// Drops one reference to a loaded module. Each earlier load needs its own FreeLibrary
        /// before the module can unload.
        /// </summary>
        [DllImport("KERNEL32.dll", EntryPoint = "FreeLibrary", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL FreeLibrary(HMODULE hLibModule);

        /// <summary>
        /// ReturnBufferSize and RequiredSize are in bytes, because SP_INF_INFORMATION has variable
        /// length. Call first with a null buffer and size 0 to read RequiredSize, allocate that
        /// many bytes, then call again. The SearchControl value decides whether InfSpec is a handle
        /// or a string pointer, as the INFINFO constants describe.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetInfInformationW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetInfInformation(void* InfSpec, uint SearchControl, [global::System.Runtime.InteropServices.Optional] SP_INF_INFORMATION* ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Reads from the buffer that SetupGetInfInformation filled, so that buffer must stay
        /// allocated until these queries finish. InfIndex is zero-based, with 0 for the usual
        /// single-INF buffer, and the name buffer is measured in characters.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueryInfFileInformationW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueryInfFileInformation(SP_INF_INFORMATION* InfInformation, uint InfIndex, PWSTR ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// OriginalFileInfo.cbSize must be set before the call. For an INF that SetupCopyOEMInf
        /// placed in the system INF directory under an oemNN.inf name, this reports the name the
        /// INF had before it was copied, plus its catalog name.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueryInfOriginalFileInformationW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueryInfOriginalFileInformation(SP_INF_INFORMATION* InfInformation, uint InfIndex, [global::System.Runtime.InteropServices.Optional] SP_ALTPLATFORM_INFO_V2* AlternatePlatformInfo, SP_ORIGINAL_FILE_INFO_W* OriginalFileInfo);

        /// <summary>
        /// Key is one of the Version-section keys such as INFSTR_KEY_PROVIDER, and sizes are in
        /// characters. RequiredSize includes the terminator, so a 5-character value needs a buffer
        /// of 6.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueryInfVersionInformationW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueryInfVersionInformation(SP_INF_INFORMATION* InfInformation, uint InfIndex, PCWSTR Key, PWSTR ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Maps an INF, by full path or by published name in the system INF directory, to its copy
        /// in the driver store. LocaleName is a separate input from the INF name, and sizes are in
        /// characters.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetInfDriverStoreLocationW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetInfDriverStoreLocation(PCWSTR FileName, [global::System.Runtime.InteropServices.Optional] SP_ALTPLATFORM_INFO_V2* AlternatePlatformInfo, PCWSTR LocaleName, PWSTR ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Reverse of SetupGetInfDriverStoreLocation: given a driver store path it returns the
        /// published oemNN.inf name. The buffer is measured in characters.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetInfPublishedNameW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetInfPublishedName(PCWSTR DriverStoreLocation, PWSTR ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Fills ReturnBuffer with file names only, not paths, as a double-null-terminated list
        /// filtered by InfStyle. Two files "a.inf" and "b.inf" need 6 + 6 + 1 = 13 characters:
        /// "a.inf\0b.inf\0\0".
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetInfFileListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetInfFileList(PCWSTR DirectoryPath, INF_STYLE InfStyle, PWSTR ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Returns an INF handle as void*. On failure the value is INVALID_HANDLE_VALUE
        /// ((void*)-1), not null, so a null check misses failures. ErrorLine, when supplied,
        /// receives the line number of a syntax error, and every handle goes back through
        /// SetupCloseInfFile.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupOpenInfFileW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void* SetupOpenInfFile(PCWSTR FileName, PCWSTR InfClass, INF_STYLE InfStyle, [global::System.Runtime.InteropServices.Optional] uint* ErrorLine);

        /// <summary>
        /// Returns the same handle kind as SetupOpenInfFile and is closed the same way, with
        /// SetupCloseInfFile.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupOpenMasterInf", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void* SetupOpenMasterInf();

        /// <summary>
        /// Appends another INF to an already open handle. Later lookups on that handle see the
        /// lines of every appended file, and one SetupCloseInfFile releases them together.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupOpenAppendInfFileW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupOpenAppendInfFile(PCWSTR FileName, void* InfHandle, [global::System.Runtime.InteropServices.Optional] uint* ErrorLine);

        /// <summary>
        /// Declared without SetLastError and returning void, so it reports nothing. Any INFCONTEXT
        /// taken from the handle refers to a closed INF afterwards and must not be passed to the
        /// line and field functions.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupCloseInfFile", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void SetupCloseInfFile(void* InfHandle);

        /// <summary>
        /// A null Key positions Context on the first line of the section. The call returns false
        /// when the section or key is absent, and that false result is the usual way to detect a
        /// missing section.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupFindFirstLineW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupFindFirstLine(void* InfHandle, PCWSTR Section, PCWSTR Key, INFCONTEXT* Context);

        /// <summary>
        /// Moves to the next line whatever its key. ContextIn and ContextOut may point to the same
        /// INFCONTEXT, so a loop can advance one context in place until the call returns false at
        /// the section end.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupFindNextLine", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupFindNextLine(INFCONTEXT* ContextIn, INFCONTEXT* ContextOut);

        /// <summary>
        /// Moves to the next line with the given key and skips lines with other keys. Starting from
        /// SetupFindFirstLine with the same key, this visits every matching line in order.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupFindNextMatchLineW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupFindNextMatchLine(INFCONTEXT* ContextIn, PCWSTR Key, INFCONTEXT* ContextOut);

        /// <summary>
        /// Index is zero-based. Combined with SetupGetLineCount it gives random access: a count of
        /// 3 means indices 0, 1 and 2 are valid.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetLineByIndexW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetLineByIndex(void* InfHandle, PCWSTR Section, uint Index, INFCONTEXT* Context);

        /// <summary>
        /// Returns -1 when the section is missing, not 0, so the sign separates a missing section
        /// from an empty one. A for loop up to -1 simply runs zero times.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetLineCountW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe int SetupGetLineCount(void* InfHandle, PCWSTR Section);

        /// <summary>
        /// Either Context or the InfHandle/Section/Key triple identifies the line, which is why
        /// both Context and InfHandle are optional. The size is in characters, and a null buffer
        /// with size 0 yields RequiredSize.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetLineTextW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetLineText([global::System.Runtime.InteropServices.Optional] INFCONTEXT* Context, [global::System.Runtime.InteropServices.Optional] void* InfHandle, PCWSTR Section, PCWSTR Key, PWSTR ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Counts fields after the key, not including it. For "CopyFiles = a, b" it returns 2, so
        /// the field functions use indices 1 and 2, while index 0 addresses the key.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetFieldCount", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint SetupGetFieldCount(INFCONTEXT* Context);

        /// <summary>
        /// RequiredSize counts characters including the terminator, so field "abc" needs 4. When
        /// the buffer is too small the call fails, and RequiredSize still tells how much to
        /// allocate for the retry.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetStringFieldW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetStringField(INFCONTEXT* Context, uint FieldIndex, PWSTR ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Parses the field as an integer into IntegerValue. It returns false when the field text
        /// is not a number, so a missing value and a bad value both appear as false.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetIntField", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetIntField(INFCONTEXT* Context, uint FieldIndex, int* IntegerValue);

        /// <summary>
        /// Returns all fields from FieldIndex to the end of the line as a double-null-terminated
        /// list, and FieldIndex must be 1 or more. For "X = a, b" from field 1 the result is
        /// "a\0b\0\0", which is 5 characters.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetMultiSzFieldW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetMultiSzField(INFCONTEXT* Context, uint FieldIndex, PWSTR ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Sizes are in bytes. ReturnBuffer is optional, so a null buffer with size 0 returns only
        /// RequiredSize for the two-call pattern.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetBinaryField", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetBinaryField(INFCONTEXT* Context, uint FieldIndex, [global::System.Runtime.InteropServices.Optional] byte* ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Returns an error code directly instead of BOOL. ActualSourceFileName receives a buffer
        /// that the function allocates and the caller must free. The Ex variant below avoids that
        /// allocation by writing into a caller buffer.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetFileCompressionInfoW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint SetupGetFileCompressionInfo(PCWSTR SourceFileName, PWSTR* ActualSourceFileName, uint* SourceFileSize, uint* TargetFileSize, FILE_COMPRESSION_TYPE* CompressionType);

        /// <summary>
        /// Same query as SetupGetFileCompressionInfo but with a caller-supplied name buffer sized
        /// in characters. RequiredBufferLen reports the needed length when the buffer is short.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetFileCompressionInfoExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetFileCompressionInfoEx(PCWSTR SourceFileName, PWSTR ActualSourceFileNameBuffer, uint ActualSourceFileNameBufferLen, [global::System.Runtime.InteropServices.Optional] uint* RequiredBufferLen, uint* SourceFileSize, uint* TargetFileSize, FILE_COMPRESSION_TYPE* CompressionType);

        /// <summary>
        /// Returns an error code, with zero meaning success. A null CompressionType lets the
        /// function detect the format itself before copying or decompressing.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDecompressOrCopyFileW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint SetupDecompressOrCopyFile(PCWSTR SourceFileName, PCWSTR TargetFileName, [global::System.Runtime.InteropServices.Optional] FILE_COMPRESSION_TYPE* CompressionType);

        /// <summary>
        /// SourceId receives the source-media identifier for the file. It is the value
        /// SetupGetSourceInfo takes to look up the path, tag file or description of that media.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetSourceFileLocationW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetSourceFileLocation(void* InfHandle, [global::System.Runtime.InteropServices.Optional] INFCONTEXT* InfContext, PCWSTR FileName, uint* SourceId, PWSTR ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// RoundingFactor rounds the reported size up to a multiple of itself, and 0 applies no
        /// rounding. A 1000-byte file with factor 512 reports 1024.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetSourceFileSizeW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetSourceFileSize(void* InfHandle, [global::System.Runtime.InteropServices.Optional] INFCONTEXT* InfContext, PCWSTR FileName, PCWSTR Section, uint* FileSize, uint RoundingFactor);

        /// <summary>
        /// Resolves the destination directory for a section of the open INF. The buffer is measured
        /// in characters, and RequiredSize includes the terminator.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetTargetPathW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetTargetPath(void* InfHandle, [global::System.Runtime.InteropServices.Optional] INFCONTEXT* InfContext, PCWSTR Section, PWSTR ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// SourceList is a native array of SourceCount string pointers. The caller keeps those
        /// strings alive and fixed in memory for the duration of the call. Flags choose whether the
        /// list replaces the system list or is temporary.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupSetSourceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupSetSourceList(uint Flags, PCWSTR* SourceList, uint SourceCount);

        /// <summary>
        /// Ends a temporary source list set through SetupSetSourceList, so that later lookups use
        /// the regular list again.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupCancelTemporarySourceList", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL SetupCancelTemporarySourceList();

        /// <summary>
        /// Adds one source location. The Flags argument chooses which list it goes into.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupAddToSourceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL SetupAddToSourceList(uint Flags, PCWSTR Source);

        /// <summary>
        /// Removes one source location. The Flags argument must select the same list the entry was
        /// added to.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupRemoveFromSourceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL SetupRemoveFromSourceList(uint Flags, PCWSTR Source);

        /// <summary>
        /// The function allocates the array that List receives and reports its length in Count.
        /// That array is released only through SetupFreeSourceList.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQuerySourceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQuerySourceList(uint Flags, PCWSTR** List, uint* Count);

        /// <summary>
        /// Frees the array from SetupQuerySourceList. It must receive the same pointer and the same
        /// Count, or entries are skipped or overrun.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupFreeSourceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupFreeSourceList(PCWSTR** List, uint Count);

        /// <summary>
        /// Shows a dialog owned by hwndParent and returns a prompt result code rather than BOOL.
        /// When the user picks a location, PathBuffer receives it, sized in characters.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupPromptForDiskW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint SetupPromptForDisk(HWND hwndParent, PCWSTR DialogTitle, PCWSTR DiskName, PCWSTR PathToSource, PCWSTR FileSought, PCWSTR TagFile, uint DiskPromptStyle, PWSTR PathBuffer, uint PathBufferSize, [global::System.Runtime.InteropServices.Optional] uint* PathRequiredSize);

        /// <summary>
        /// Same return convention as SetupPromptForDisk. Win32ErrorCode is the failure being
        /// reported, and PathBuffer returns a new source path when the user supplies one.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupCopyErrorW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint SetupCopyError(HWND hwndParent, PCWSTR DialogTitle, PCWSTR DiskName, PCWSTR PathToSource, PCWSTR SourceFile, PCWSTR TargetPathFile, uint Win32ErrorCode, uint Style, PWSTR PathBuffer, uint PathBufferSize, [global::System.Runtime.InteropServices.Optional] uint* PathRequiredSize);

        /// <summary>
        /// Returns the user's choice as a code. There is no buffer, because a rename error offers
        /// no new path.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupRenameErrorW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern uint SetupRenameError(HWND hwndParent, PCWSTR DialogTitle, PCWSTR SourceFile, PCWSTR TargetFile, uint Win32ErrorCode, uint Style);

        /// <summary>
        /// Same shape as SetupRenameError, for a failed delete of File.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDeleteErrorW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern uint SetupDeleteError(HWND hwndParent, PCWSTR DialogTitle, PCWSTR File, uint Win32ErrorCode, uint Style);

        /// <summary>
        /// Same shape as SetupRenameError, for a failed backup of SourceFile to TargetFile.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupBackupErrorW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern uint SetupBackupError(HWND hwndParent, PCWSTR DialogTitle, PCWSTR SourceFile, PCWSTR TargetFile, uint Win32ErrorCode, uint Style);

        /// <summary>
        /// Binds a directory ID to a path for this INF handle only. Sections read through the
        /// handle afterwards resolve that ID to Directory.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupSetDirectoryIdW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupSetDirectoryId(void* InfHandle, uint Id, PCWSTR Directory);

        /// <summary>
        /// Extended form of SetupSetDirectoryId. Reserved1 and Reserved2 are passed as 0 and null.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupSetDirectoryIdExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupSetDirectoryIdEx(void* InfHandle, uint Id, PCWSTR Directory, uint Flags, uint Reserved1, [global::System.Runtime.InteropServices.Optional] void* Reserved2);

        /// <summary>
        /// SourceId comes from SetupGetSourceFileLocation, and InfoDesired selects which piece of
        /// source information is returned. The buffer is measured in characters.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetSourceInfoW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetSourceInfo(void* InfHandle, uint SourceId, uint InfoDesired, PWSTR ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// The source is named either through InfHandle and InfContext or through explicit
        /// SourceFile and path strings, which is why the INF arguments are optional. The callback
        /// and Context must stay valid until the call returns.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupInstallFileW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupInstallFile([global::System.Runtime.InteropServices.Optional] void* InfHandle, [global::System.Runtime.InteropServices.Optional] INFCONTEXT* InfContext, PCWSTR SourceFile, PCWSTR SourcePathRoot, PCWSTR DestinationName, SP_COPY_STYLE CopyStyle, PSP_FILE_CALLBACK_W CopyMsgHandler, [global::System.Runtime.InteropServices.Optional] void* Context);

        /// <summary>
        /// Adds FileWasInUse, which reports whether the target was in use so that its replacement
        /// was postponed. The caller can use it to decide whether a reboot is needed.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupInstallFileExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupInstallFileEx([global::System.Runtime.InteropServices.Optional] void* InfHandle, [global::System.Runtime.InteropServices.Optional] INFCONTEXT* InfContext, PCWSTR SourceFile, PCWSTR SourcePathRoot, PCWSTR DestinationName, SP_COPY_STYLE CopyStyle, PSP_FILE_CALLBACK_W CopyMsgHandler, [global::System.Runtime.InteropServices.Optional] void* Context, BOOL* FileWasInUse);

        /// <summary>
        /// Returns a queue handle, or INVALID_HANDLE_VALUE on failure rather than null. The usual
        /// order is: queue operations, commit with SetupCommitFileQueue, then close with
        /// SetupCloseFileQueue.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupOpenFileQueue", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void* SetupOpenFileQueue();

        /// <summary>
        /// Declared without SetLastError. Closing a queue while SetupCommitFileQueue or
        /// SetupScanFileQueue is still using it leaves that call with a released queue.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupCloseFileQueue", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupCloseFileQueue(void* QueueHandle);

        /// <summary>
        /// Makes checks on queued files use the given platform and catalog instead of the running
        /// system's. A null AlternatePlatformInfo passes no alternate platform.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupSetFileQueueAlternatePlatformW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupSetFileQueueAlternatePlatform(void* QueueHandle, [global::System.Runtime.InteropServices.Optional] SP_ALTPLATFORM_INFO_V2* AlternatePlatformInfo, PCWSTR AlternateDefaultCatalogFile);

        /// <summary>
        /// Sets a process-wide platform path override string that later source path lookups use.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupSetPlatformPathOverrideW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL SetupSetPlatformPathOverride(PCWSTR Override);

        /// <summary>
        /// CopyStyle is a uint here, while SetupInstallFile and SetupCopyOEMInf take the
        /// SP_COPY_STYLE enum, so an enum value needs an explicit (uint) cast. Nothing is copied
        /// until the queue is committed.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueueCopyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueueCopy(void* QueueHandle, PCWSTR SourceRootPath, PCWSTR SourcePath, PCWSTR SourceFilename, PCWSTR SourceDescription, PCWSTR SourceTagfile, PCWSTR TargetDirectory, PCWSTR TargetFilename, uint CopyStyle);

        /// <summary>
        /// Takes all arguments in one SP_FILE_COPY_PARAMS_W, whose cbSize must be set before the
        /// call.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueueCopyIndirectW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueueCopyIndirect(SP_FILE_COPY_PARAMS_W* CopyParams);

        /// <summary>
        /// Queues a copy whose source location is looked up through the INF handle's layout
        /// information, so fewer paths need to be given explicitly.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueueDefaultCopyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueueDefaultCopy(void* QueueHandle, void* InfHandle, PCWSTR SourceRootPath, PCWSTR SourceFilename, PCWSTR TargetFilename, uint CopyStyle);

        /// <summary>
        /// Queues every file of a copy section. A null ListInfHandle reads the section from
        /// InfHandle itself; otherwise the section lines come from ListInfHandle.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueueCopySectionW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueueCopySection(void* QueueHandle, PCWSTR SourceRootPath, void* InfHandle, [global::System.Runtime.InteropServices.Optional] void* ListInfHandle, PCWSTR Section, uint CopyStyle);

        /// <summary>
        /// The target path is given in two parts that the function joins. The delete happens only
        /// when the queue is committed.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueueDeleteW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueueDelete(void* QueueHandle, PCWSTR PathPart1, PCWSTR PathPart2);

        /// <summary>
        /// Queues a deletion for each line of the named section, with the same
        /// InfHandle/ListInfHandle rule as SetupQueueCopySection.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueueDeleteSectionW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueueDeleteSection(void* QueueHandle, void* InfHandle, [global::System.Runtime.InteropServices.Optional] void* ListInfHandle, PCWSTR Section);

        /// <summary>
        /// Source and target are each split into a path and a file name. The rename runs at commit.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueueRenameW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueueRename(void* QueueHandle, PCWSTR SourcePath, PCWSTR SourceFilename, PCWSTR TargetPath, PCWSTR TargetFilename);

        /// <summary>
        /// Section form of SetupQueueRename, with the same rule for a null ListInfHandle.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueueRenameSectionW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueueRenameSection(void* QueueHandle, void* InfHandle, [global::System.Runtime.InteropServices.Optional] void* ListInfHandle, PCWSTR Section);

        /// <summary>
        /// Runs the queued operations and calls MsgHandler for each notification. A common pairing
        /// is Context = SetupInitDefaultQueueCallback(owner) with SetupDefaultQueueCallback as the
        /// handler, followed by SetupTermDefaultQueueCallback(Context) only after this call
        /// returns.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupCommitFileQueueW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupCommitFileQueue(HWND Owner, void* QueueHandle, PSP_FILE_CALLBACK_W MsgHandler, void* Context);

        /// <summary>
        /// Walks the queue and calls CallbackRoutine or applies the check chosen by Flags for each
        /// queued file. Result receives the scan outcome, so the BOOL only says whether the scan
        /// itself ran.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupScanFileQueueW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupScanFileQueue(void* FileQueue, SETUPSCANFILEQUEUE_FLAGS Flags, HWND Window, PSP_FILE_CALLBACK_W CallbackRoutine, [global::System.Runtime.InteropServices.Optional] void* CallbackContext, uint* Result);

        /// <summary>
        /// SubQueueFileOp selects the copy, rename or delete subqueue, and NumOperations receives
        /// the number of queued entries of that kind.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetFileQueueCount", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetFileQueueCount(void* FileQueue, uint SubQueueFileOp, uint* NumOperations);

        /// <summary>
        /// Reads the queue's current flag bits into Flags.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetFileQueueFlags", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetFileQueueFlags(void* FileQueue, uint* Flags);

        /// <summary>
        /// Only bits set in FlagMask change; the others keep their value. With FlagMask 0b10 and
        /// Flags 0b10 only the second bit is set, and with Flags 0 that same bit is cleared.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupSetFileQueueFlags", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupSetFileQueueFlags(void* FileQueue, uint FlagMask, uint Flags);

        /// <summary>
        /// Copies an INF into the system INF directory under a published oemNN.inf name.
        /// DestinationInfFileName receives the full path, and DestinationInfFileNameComponent
        /// points into that same buffer at the file-name part. The component pointer therefore
        /// lives only as long as the buffer.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupCopyOEMInfW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupCopyOEMInf(PCWSTR SourceInfFileName, PCWSTR OEMSourceMediaLocation, OEM_SOURCE_MEDIA_TYPE OEMSourceMediaType, SP_COPY_STYLE CopyStyle, PWSTR DestinationInfFileName, uint DestinationInfFileNameSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, [global::System.Runtime.InteropServices.Optional] PWSTR* DestinationInfFileNameComponent);

        /// <summary>
        /// Takes the published name such as oemNN.inf rather than a full path. It is declared
        /// without SetLastError, so Marshal.GetLastWin32Error after a false result does not
        /// describe this call.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupUninstallOEMInfW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupUninstallOEMInf(PCWSTR InfFileName, uint Flags, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Removes INFs that this file queue newly copied into the system, and leaves INFs that
        /// were already present alone.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupUninstallNewlyCopiedInfs", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupUninstallNewlyCopiedInfs(void* FileQueue, uint Flags, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Returns null on failure, unlike the INF and queue handles, which fail with
        /// INVALID_HANDLE_VALUE. The reserved arguments are null and 0, and the list is freed with
        /// SetupDestroyDiskSpaceList.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupCreateDiskSpaceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void* SetupCreateDiskSpaceList([global::System.Runtime.InteropServices.Optional] void* Reserved1, uint Reserved2, uint Flags);

        /// <summary>
        /// Creates an independent copy, so the original and the duplicate each need their own
        /// SetupDestroyDiskSpaceList.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDuplicateDiskSpaceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void* SetupDuplicateDiskSpaceList(void* DiskSpace, [global::System.Runtime.InteropServices.Optional] void* Reserved1, uint Reserved2, uint Flags);

        /// <summary>
        /// Frees a list from SetupCreateDiskSpaceList or SetupDuplicateDiskSpaceList. The handle
        /// must not be used afterwards.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDestroyDiskSpaceList", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDestroyDiskSpaceList(void* DiskSpace);

        /// <summary>
        /// Returns the drives involved as a double-null-terminated list. Two drives "C:" and "D:"
        /// need 3 + 3 + 1 = 7 characters.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueryDrivesInDiskSpaceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueryDrivesInDiskSpaceList(void* DiskSpace, PWSTR ReturnBuffer, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// SpaceRequired is a signed 64-bit value. It is negative when the listed deletions free
        /// more space on the drive than the copies need.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQuerySpaceRequiredOnDriveW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQuerySpaceRequiredOnDrive(void* DiskSpace, PCWSTR DriveSpec, long* SpaceRequired, [global::System.Runtime.InteropServices.Optional] void* Reserved1, uint Reserved2);

        /// <summary>
        /// Amount is signed: a positive value adds to the drive's requirement and a negative one
        /// subtracts from it.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupAdjustDiskSpaceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupAdjustDiskSpaceList(void* DiskSpace, PCWSTR DriveRoot, long Amount, [global::System.Runtime.InteropServices.Optional] void* Reserved1, uint Reserved2);

        /// <summary>
        /// Operation says whether FileSize is space to be used by a copy or freed by a deletion.
        /// Adding the same target twice with the same operation does not count it twice.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupAddToDiskSpaceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupAddToDiskSpaceList(void* DiskSpace, PCWSTR TargetFilespec, long FileSize, SETUP_FILE_OPERATION Operation, [global::System.Runtime.InteropServices.Optional] void* Reserved1, uint Reserved2);

        /// <summary>
        /// Adds every file of a copy or delete section, with the same ListInfHandle rule as the
        /// queue section calls.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupAddSectionToDiskSpaceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupAddSectionToDiskSpaceList(void* DiskSpace, void* InfHandle, [global::System.Runtime.InteropServices.Optional] void* ListInfHandle, PCWSTR SectionName, SETUP_FILE_OPERATION Operation, [global::System.Runtime.InteropServices.Optional] void* Reserved1, uint Reserved2);

        /// <summary>
        /// Adds the file operations named by an install section, and LayoutInfHandle supplies the
        /// source layout.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupAddInstallSectionToDiskSpaceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupAddInstallSectionToDiskSpaceList(void* DiskSpace, void* InfHandle, [global::System.Runtime.InteropServices.Optional] void* LayoutInfHandle, PCWSTR SectionName, [global::System.Runtime.InteropServices.Optional] void* Reserved1, uint Reserved2);

        /// <summary>
        /// Reverses SetupAddToDiskSpaceList for one file. The Operation value must match the one
        /// used to add it.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupRemoveFromDiskSpaceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupRemoveFromDiskSpaceList(void* DiskSpace, PCWSTR TargetFilespec, SETUP_FILE_OPERATION Operation, [global::System.Runtime.InteropServices.Optional] void* Reserved1, uint Reserved2);

        /// <summary>
        /// Section form of the removal. It takes the same arguments as the matching add call.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupRemoveSectionFromDiskSpaceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupRemoveSectionFromDiskSpaceList(void* DiskSpace, void* InfHandle, [global::System.Runtime.InteropServices.Optional] void* ListInfHandle, PCWSTR SectionName, SETUP_FILE_OPERATION Operation, [global::System.Runtime.InteropServices.Optional] void* Reserved1, uint Reserved2);

        /// <summary>
        /// Install-section form of the removal. It mirrors SetupAddInstallSectionToDiskSpaceList.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupRemoveInstallSectionFromDiskSpaceListW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupRemoveInstallSectionFromDiskSpaceList(void* DiskSpace, void* InfHandle, [global::System.Runtime.InteropServices.Optional] void* LayoutInfHandle, PCWSTR SectionName, [global::System.Runtime.InteropServices.Optional] void* Reserved1, uint Reserved2);

        /// <summary>
        /// Calls MsgHandler for each file in the cabinet, and the callback's answer decides whether
        /// that file is extracted. Context is passed through to the callback, and Reserved is 0.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupIterateCabinetW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupIterateCabinet(PCWSTR CabinetFile, uint Reserved, PSP_FILE_CALLBACK_W MsgHandler, void* Context);

        /// <summary>
        /// Returns -1 on error; otherwise it returns bits describing whether a reboot is needed or
        /// was started. With ScanOnly true it only reports the need and does not prompt.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupPromptReboot", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe int SetupPromptReboot([global::System.Runtime.InteropServices.Optional] void* FileQueue, HWND Owner, BOOL ScanOnly);

        /// <summary>
        /// Returns the context SetupDefaultQueueCallback expects. It must be released with
        /// SetupTermDefaultQueueCallback after the commit that used it has finished.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupInitDefaultQueueCallback", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void* SetupInitDefaultQueueCallback(HWND OwnerWindow);

        /// <summary>
        /// Extended form with no SetLastError capture. Progress goes to AlternateProgressWindow as
        /// ProgressMessage messages instead of the built-in progress display.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupInitDefaultQueueCallbackEx", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void* SetupInitDefaultQueueCallbackEx(HWND OwnerWindow, HWND AlternateProgressWindow, uint ProgressMessage, uint Reserved1, [global::System.Runtime.InteropServices.Optional] void* Reserved2);

        /// <summary>
        /// Releases a context from SetupInitDefaultQueueCallback(Ex). It is called only after every
        /// commit or install that was given that context has returned.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupTermDefaultQueueCallback", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void SetupTermDefaultQueueCallback(void* Context);

        /// <summary>
        /// Param1 and Param2 are nuint, so pointer arguments of a notification keep their full
        /// width in 64-bit processes. A custom callback can forward notifications it does not
        /// handle to this function.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDefaultQueueCallbackW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint SetupDefaultQueueCallback(void* Context, uint Notification, nuint Param1, nuint Param2);

        /// <summary>
        /// Frees the device information set along with every element and driver list built on it.
        /// SP_DEVINFO_DATA values taken from the set refer to freed data afterwards.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiDestroyDeviceInfoList", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL SetupDiDestroyDeviceInfoList(HDEVINFO DeviceInfoSet);

        /// <summary>
        /// Flags choose which parts of the install section run. RelativeKeyRoot is the registry
        /// root for registry entries when no device is given; with DeviceInfoSet and DeviceInfoData
        /// those entries target the device instead. MsgHandler and Context are needed when file
        /// copies are included.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupInstallFromInfSectionW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupInstallFromInfSection(HWND Owner, void* InfHandle, PCWSTR SectionName, uint Flags, HKEY RelativeKeyRoot, PCWSTR SourceRootPath, uint CopyFlags, PSP_FILE_CALLBACK_W MsgHandler, [global::System.Runtime.InteropServices.Optional] void* Context, HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Only queues the section's file operations onto FileQueue. Nothing is copied until that
        /// queue is committed.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupInstallFilesFromInfSectionW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupInstallFilesFromInfSection(void* InfHandle, [global::System.Runtime.InteropServices.Optional] void* LayoutInfHandle, void* FileQueue, PCWSTR SectionName, PCWSTR SourceRootPath, uint CopyFlags);

        /// <summary>
        /// Installs or removes the services named in the section. The Flags value adjusts how
        /// existing services are treated.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupInstallServicesFromInfSectionW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupInstallServicesFromInfSection(void* InfHandle, PCWSTR SectionName, SPSVCINST_FLAGS Flags);

        /// <summary>
        /// Same as SetupInstallServicesFromInfSection but ties the services to the given device.
        /// The reserved pointers are null.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupInstallServicesFromInfSectionExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupInstallServicesFromInfSectionEx(void* InfHandle, PCWSTR SectionName, SPSVCINST_FLAGS Flags, HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, [global::System.Runtime.InteropServices.Optional] void* Reserved1, [global::System.Runtime.InteropServices.Optional] void* Reserved2);

        /// <summary>
        /// Takes a single command line of section name, a numeric mode value and INF path separated
        /// by spaces, the form rundll-style callers pass. It returns void without SetLastError, so
        /// it gives no indication of failure.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "InstallHinfSectionW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void InstallHinfSection(HWND Window, HINSTANCE ModuleHandle, PCWSTR CommandLine, int ShowCommand);

        /// <summary>
        /// Returns a log handle, or INVALID_HANDLE_VALUE on failure. It is released with
        /// SetupTerminateFileLog.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupInitializeFileLogW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void* SetupInitializeFileLog(PCWSTR LogFileName, uint Flags);

        /// <summary>
        /// Closes a handle from SetupInitializeFileLog, after which the record calls below cannot
        /// use it.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupTerminateFileLog", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupTerminateFileLog(void* FileLogHandle);

        /// <summary>
        /// Records one installed file under LogSectionName in the file log opened by
        /// SetupInitializeFileLog.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupLogFileW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupLogFile(void* FileLogHandle, PCWSTR LogSectionName, PCWSTR SourceFilename, PCWSTR TargetFilename, uint Checksum, PCWSTR DiskTagfile, PCWSTR DiskDescription, PCWSTR OtherInfo, uint Flags);

        /// <summary>
        /// Removes the entry for TargetFilename from the given log section.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupRemoveFileLogEntryW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupRemoveFileLogEntry(void* FileLogHandle, PCWSTR LogSectionName, PCWSTR TargetFilename);

        /// <summary>
        /// DesiredInfo selects which stored detail is returned. The buffer is measured in
        /// characters, with the usual null-buffer size query.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupQueryFileLogW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupQueryFileLog(void* FileLogHandle, PCWSTR LogSectionName, PCWSTR TargetFilename, SetupFileLogInfo DesiredInfo, PWSTR DataOut, uint ReturnBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Erase set to true empties the existing log first. SetupLogError writes only while the
        /// log is open, and SetupCloseLog ends it.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupOpenLog", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL SetupOpenLog(BOOL Erase);

        /// <summary>
        /// Writes MessageString at the given Severity into the log opened by SetupOpenLog.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupLogErrorW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL SetupLogError(PCWSTR MessageString, uint Severity);

        /// <summary>
        /// Closes the log from SetupOpenLog. It is declared without SetLastError and returns
        /// nothing.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupCloseLog", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void SetupCloseLog();

        /// <summary>
        /// Reads the current thread's log token. Saving it before SetupSetThreadLogToken lets the
        /// caller restore it afterwards.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetThreadLogToken", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern ulong SetupGetThreadLogToken();

        /// <summary>
        /// Replaces the thread's log token. Later text-log writes on this thread use it until it is
        /// set again.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupSetThreadLogToken", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void SetupSetThreadLogToken(ulong LogToken);

        /// <summary>
        /// MessageStr is a PCSTR, an 8-bit null-terminated string, unlike the UTF-16 strings
        /// elsewhere in this class, so a .NET string must be converted to bytes first. Category and
        /// Flags filter and tag the entry.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupWriteTextLog", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void SetupWriteTextLog(ulong LogToken, uint Category, uint Flags, PCSTR MessageStr);

        /// <summary>
        /// Same as SetupWriteTextLog, but also records the Error code alongside the message.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupWriteTextLogError", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void SetupWriteTextLogError(ulong LogToken, uint Category, uint LogFlags, uint Error, PCSTR MessageStr);

        /// <summary>
        /// Writes the INF line that Context points at, so Context must come from a find call on
        /// InfHandle that is still open.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupWriteTextLogInfLine", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void SetupWriteTextLogInfLine(ulong LogToken, uint Flags, void* InfHandle, INFCONTEXT* Context);

        /// <summary>
        /// BackupParams.cbSize must be set before the call. The function fills in the queue's
        /// backup details.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetBackupInformationW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupGetBackupInformation(void* QueueHandle, SP_BACKUP_QUEUE_PARAMS_V2_W* BackupParams);

        /// <summary>
        /// Sets up the queue to restore from BackupPath, with RestoreFlags modifying how.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupPrepareQueueForRestoreW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupPrepareQueueForRestore(void* QueueHandle, PCWSTR BackupPath, uint RestoreFlags);

        /// <summary>
        /// Returns the previous setting, so passing that value back restores it. This is
        /// process-wide state shared by every caller.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupSetNonInteractiveMode", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL SetupSetNonInteractiveMode(BOOL NonInteractiveFlag);

        /// <summary>
        /// Reads the process-wide setting that SetupSetNonInteractiveMode changes.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupGetNonInteractiveMode", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL SetupGetNonInteractiveMode();

        /// <summary>
        /// Creates an empty set, optionally bound to one class. It returns INVALID_HANDLE_VALUE on
        /// failure, and every set goes back through SetupDiDestroyDeviceInfoList.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiCreateDeviceInfoList", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HDEVINFO SetupDiCreateDeviceInfoList([global::System.Runtime.InteropServices.Optional] Guid* ClassGuid, HWND hwndParent);

        /// <summary>
        /// MachineName null means the local machine. The reserved pointer is null.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiCreateDeviceInfoListExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HDEVINFO SetupDiCreateDeviceInfoListEx([global::System.Runtime.InteropServices.Optional] Guid* ClassGuid, HWND hwndParent, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Writes the class GUID the set was created with. It fails when the set has no class.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDeviceInfoListClass", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDeviceInfoListClass(HDEVINFO DeviceInfoSet, Guid* ClassGuid);

        /// <summary>
        /// DeviceInfoSetDetailData.cbSize must be set first. It reports the class and
        /// remote-machine details of the set.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDeviceInfoListDetailW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDeviceInfoListDetail(HDEVINFO DeviceInfoSet, SP_DEVINFO_LIST_DETAIL_DATA_W* DeviceInfoSetDetailData);

        /// <summary>
        /// DeviceName is either a full instance ID or a base name when the flags ask for one to be
        /// generated. DeviceInfoData, when supplied, needs cbSize set and receives the new element.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiCreateDeviceInfoW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiCreateDeviceInfo(HDEVINFO DeviceInfoSet, PCWSTR DeviceName, Guid* ClassGuid, PCWSTR DeviceDescription, HWND hwndParent, SETUP_DI_DEVICE_CREATION_FLAGS CreationFlags, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Adds an existing device to the set by instance ID. The new element comes back in
        /// DeviceInfoData when supplied.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiOpenDeviceInfoW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiOpenDeviceInfo(HDEVINFO DeviceInfoSet, PCWSTR DeviceInstanceId, HWND hwndParent, uint OpenFlags, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// The size is in characters including the terminator. A too-small buffer fails and fills
        /// RequiredSize for a retry.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDeviceInstanceIdW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDeviceInstanceId(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, PWSTR DeviceInstanceId, uint DeviceInstanceIdSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Removes the element from the set only; the device itself is left registered on the
        /// system.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiDeleteDeviceInfo", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiDeleteDeviceInfo(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Set DeviceInfoData.cbSize once, then call with MemberIndex 0, 1, 2 and so on until it
        /// returns false with ERROR_NO_MORE_ITEMS. Indices are dense, so stopping at the first
        /// false visits every element.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiEnumDeviceInfo", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiEnumDeviceInfo(HDEVINFO DeviceInfoSet, uint MemberIndex, SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// InterfaceClassGuid is required, while a null DeviceInfoData enumerates interfaces across
        /// the whole set. MemberIndex advances from 0 the same way as SetupDiEnumDeviceInfo.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiEnumDeviceInterfaces", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiEnumDeviceInterfaces(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, Guid* InterfaceClassGuid, uint MemberIndex, SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData);

        /// <summary>
        /// Registers a new interface of the given class on the device. ReferenceString
        /// distinguishes several interfaces of one class on the same device.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiCreateDeviceInterfaceW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiCreateDeviceInterface(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, Guid* InterfaceClassGuid, PCWSTR ReferenceString, uint CreationFlags, [global::System.Runtime.InteropServices.Optional] SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData);

        /// <summary>
        /// Adds an existing interface to the set by its path. The data comes back in
        /// DeviceInterfaceData when supplied.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiOpenDeviceInterfaceW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiOpenDeviceInterface(HDEVINFO DeviceInfoSet, PCWSTR DevicePath, uint OpenFlags, [global::System.Runtime.InteropServices.Optional] SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData);

        /// <summary>
        /// Finds the interface of another class that is an alias of the given one.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDeviceInterfaceAlias", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDeviceInterfaceAlias(HDEVINFO DeviceInfoSet, SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData, Guid* AliasInterfaceClassGuid, SP_DEVICE_INTERFACE_DATA* AliasDeviceInterfaceData);

        /// <summary>
        /// Drops the interface from the set only; the registration on the system is left in place.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiDeleteDeviceInterfaceData", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiDeleteDeviceInterfaceData(HDEVINFO DeviceInfoSet, SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData);

        /// <summary>
        /// Unregisters the interface from the system, unlike SetupDiDeleteDeviceInterfaceData,
        /// which only touches the set.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiRemoveDeviceInterface", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiRemoveDeviceInterface(HDEVINFO DeviceInfoSet, SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData);

        /// <summary>
        /// First call with a null detail pointer and size 0: it fails and RequiredSize receives the
        /// byte count. Allocate that many bytes, set the cbSize field to the fixed structure size
        /// (not the allocation size), and call again. The device path then follows the fixed
        /// fields.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDeviceInterfaceDetailW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDeviceInterfaceDetail(HDEVINFO DeviceInfoSet, SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData, [global::System.Runtime.InteropServices.Optional] SP_DEVICE_INTERFACE_DETAIL_DATA_W* DeviceInterfaceDetailData, uint DeviceInterfaceDetailDataSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Installs the interfaces that the selected driver's INF declares for the device.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiInstallDeviceInterfaces", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiInstallDeviceInterfaces(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Marks the interface as the default for its class.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSetDeviceInterfaceDefault", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSetDeviceInterfaceDefault(HDEVINFO DeviceInfoSet, SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData, uint Flags, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// CompareProc, when non-null, is asked to detect duplicates. On a match DupDeviceInfoData
        /// receives the existing element.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiRegisterDeviceInfo", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiRegisterDeviceInfo(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, uint Flags, PSP_DETSIG_CMPPROC CompareProc, [global::System.Runtime.InteropServices.Optional] void* CompareContext, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DupDeviceInfoData);

        /// <summary>
        /// DriverType chooses class drivers or drivers compatible with the device. Building can
        /// take a while, and SetupDiCancelDriverInfoSearch can stop it.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiBuildDriverInfoList", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiBuildDriverInfoList(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, SETUP_DI_DRIVER_TYPE DriverType);

        /// <summary>
        /// Stops a driver list build that is running on another thread for the same set.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiCancelDriverInfoSearch", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL SetupDiCancelDriverInfoSearch(HDEVINFO DeviceInfoSet);

        /// <summary>
        /// DriverInfoData.cbSize must be set before the call. MemberIndex runs from 0 until the
        /// call fails with ERROR_NO_MORE_ITEMS, and DriverType must match the list that was built.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiEnumDriverInfoW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiEnumDriverInfo(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, SETUP_DI_DRIVER_TYPE DriverType, uint MemberIndex, SP_DRVINFO_DATA_V2_W* DriverInfoData);

        /// <summary>
        /// Reports the driver currently selected for the device or for the set.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetSelectedDriverW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetSelectedDriver(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, SP_DRVINFO_DATA_V2_W* DriverInfoData);

        /// <summary>
        /// A null DriverInfoData clears the selection instead of choosing a driver.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSetSelectedDriverW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSetSelectedDriver(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, [global::System.Runtime.InteropServices.Optional] SP_DRVINFO_DATA_V2_W* DriverInfoData);

        /// <summary>
        /// Sizes are in bytes. Query with a null detail pointer first, then allocate and set cbSize
        /// to the fixed structure size, so the hardware ID list that follows the fixed fields fits.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDriverInfoDetailW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDriverInfoDetail(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, SP_DRVINFO_DATA_V2_W* DriverInfoData, [global::System.Runtime.InteropServices.Optional] SP_DRVINFO_DETAIL_DATA_W* DriverInfoDetailData, uint DriverInfoDetailDataSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// DriverType must name the list that was built. Destroying a list frees its entries, so
        /// driver data read from it is stale afterwards.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiDestroyDriverInfoList", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiDestroyDriverInfoList(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, SETUP_DI_DRIVER_TYPE DriverType);

        /// <summary>
        /// Returns a new set, or INVALID_HANDLE_VALUE on failure. Flags decide which devices are
        /// included, and with the all-classes flag ClassGuid is ignored. The set is released with
        /// SetupDiDestroyDeviceInfoList.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassDevsW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HDEVINFO SetupDiGetClassDevs([global::System.Runtime.InteropServices.Optional] Guid* ClassGuid, PCWSTR Enumerator, HWND hwndParent, SETUP_DI_GET_CLASS_DEVS_FLAGS Flags);

        /// <summary>
        /// Passing an existing set as DeviceInfoSet adds the devices found to it. Passing
        /// INVALID_HANDLE_VALUE creates a new set, and MachineName null means the local machine.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassDevsExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HDEVINFO SetupDiGetClassDevsEx([global::System.Runtime.InteropServices.Optional] Guid* ClassGuid, PCWSTR Enumerator, HWND hwndParent, SETUP_DI_GET_CLASS_DEVS_FLAGS Flags, HDEVINFO DeviceInfoSet, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Reads the class name and GUID from the INF's Version section, the values found under the
        /// INFSTR_KEY_CLASS and INFSTR_KEY_CLASSGUID keys.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetINFClassW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetINFClass(PCWSTR InfName, Guid* ClassGuid, PWSTR ClassName, uint ClassNameSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// ClassGuidListSize and RequiredSize count GUIDs, not bytes. A RequiredSize of 40 means
        /// allocating 40 Guid entries, which is 640 bytes.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiBuildClassInfoList", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiBuildClassInfoList(uint Flags, [global::System.Runtime.InteropServices.Optional] Guid* ClassGuidList, uint ClassGuidListSize, uint* RequiredSize);

        /// <summary>
        /// Extended form with MachineName, where null means local, and a reserved pointer passed as
        /// null.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiBuildClassInfoListExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiBuildClassInfoListEx(uint Flags, [global::System.Runtime.InteropServices.Optional] Guid* ClassGuidList, uint ClassGuidListSize, uint* RequiredSize, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// The description buffer is measured in characters, with the usual null-buffer size query.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassDescriptionW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassDescription(Guid* ClassGuid, PWSTR ClassDescription, uint ClassDescriptionSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Extended form of SetupDiGetClassDescription, taking MachineName and a null reserved
        /// pointer.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassDescriptionExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassDescriptionEx(Guid* ClassGuid, PWSTR ClassDescription, uint ClassDescriptionSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Sends InstallFunction to the class installer and co-installers of the set. Steps they
        /// leave unhandled fall back to the default handler, so this is the usual route for
        /// install, remove and property-change actions.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiCallClassInstaller", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiCallClassInstaller(DI_FUNCTION InstallFunction, HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Runs the device selection step for the set or one device.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSelectDevice", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSelectDevice(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Picks the best entry from the compatible driver list, so that list must be built first
        /// with SetupDiBuildDriverInfoList.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSelectBestCompatDrv", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSelectBestCompatDrv(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Installs the selected driver on the device, so a driver must already be selected.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiInstallDevice", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiInstallDevice(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Copies only the selected driver's files and does not install the device.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiInstallDriverFiles", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiInstallDriverFiles(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Registers the co-installers named by the selected driver's INF.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiRegisterCoDeviceInstallers", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiRegisterCoDeviceInstallers(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Declared without SetLastError, so a false result cannot be explained through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiRemoveDevice", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiRemoveDevice(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Restores a device that was removed, using the same set and element arguments as the
        /// removal.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiUnremoveDevice", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiUnremoveDevice(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Restarts the given device.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiRestartDevices", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiRestartDevices(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Applies the state change described by the class install parameters set earlier with
        /// SetupDiSetClassInstallParams, so those must be set before this call.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiChangeState", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiChangeState(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Installs the class described by the INF. A supplied FileQueue collects the file
        /// operations instead of copying at once.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiInstallClassW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiInstallClass(HWND hwndParent, PCWSTR InfFileName, uint Flags, [global::System.Runtime.InteropServices.Optional] void* FileQueue);

        /// <summary>
        /// Extended form that also handles interface classes through InterfaceClassGuid. The
        /// reserved pointers are null.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiInstallClassExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiInstallClassEx(HWND hwndParent, PCWSTR InfFileName, uint Flags, [global::System.Runtime.InteropServices.Optional] void* FileQueue, [global::System.Runtime.InteropServices.Optional] Guid* InterfaceClassGuid, [global::System.Runtime.InteropServices.Optional] void* Reserved1, [global::System.Runtime.InteropServices.Optional] void* Reserved2);

        /// <summary>
        /// Returns INVALID_HANDLE_VALUE on failure rather than a null key. samDesired is the
        /// requested access mask, and the key is closed with RegCloseKey.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiOpenClassRegKey", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HKEY SetupDiOpenClassRegKey([global::System.Runtime.InteropServices.Optional] Guid* ClassGuid, uint samDesired);

        /// <summary>
        /// Extended form with Flags and MachineName, where null means local. Same failure value and
        /// same closing call as SetupDiOpenClassRegKey.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiOpenClassRegKeyExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HKEY SetupDiOpenClassRegKeyEx([global::System.Runtime.InteropServices.Optional] Guid* ClassGuid, uint samDesired, uint Flags, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Creates or opens the interface's registry key. An optional INF section is processed into
        /// it, and the key is closed with RegCloseKey.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiCreateDeviceInterfaceRegKeyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HKEY SetupDiCreateDeviceInterfaceRegKey(HDEVINFO DeviceInfoSet, SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData, uint Reserved, uint samDesired, [global::System.Runtime.InteropServices.Optional] void* InfHandle, PCWSTR InfSectionName);

        /// <summary>
        /// Opens the interface's key with samDesired access. It returns INVALID_HANDLE_VALUE on
        /// failure and is closed with RegCloseKey.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiOpenDeviceInterfaceRegKey", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HKEY SetupDiOpenDeviceInterfaceRegKey(HDEVINFO DeviceInfoSet, SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData, uint Reserved, uint samDesired);

        /// <summary>
        /// Deletes the interface's registry key. Reserved is 0.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiDeleteDeviceInterfaceRegKey", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiDeleteDeviceInterfaceRegKey(HDEVINFO DeviceInfoSet, SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData, uint Reserved);

        /// <summary>
        /// Scope and HwProfile pick global or per-profile storage, and KeyType picks the hardware
        /// or software key. An optional INF section is applied to the new key.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiCreateDevRegKeyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HKEY SetupDiCreateDevRegKey(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, uint Scope, uint HwProfile, uint KeyType, [global::System.Runtime.InteropServices.Optional] void* InfHandle, PCWSTR InfSectionName);

        /// <summary>
        /// Same Scope, HwProfile and KeyType choices as SetupDiCreateDevRegKey, opened with
        /// samDesired access. It returns INVALID_HANDLE_VALUE on failure.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiOpenDevRegKey", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HKEY SetupDiOpenDevRegKey(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, uint Scope, uint HwProfile, uint KeyType, uint samDesired);

        /// <summary>
        /// Deletes the key chosen by the same Scope, HwProfile and KeyType rules.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiDeleteDevRegKey", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiDeleteDevRegKey(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, uint Scope, uint HwProfile, uint KeyType);

        /// <summary>
        /// HwProfileListSize and RequiredSize count uint entries. CurrentlyActiveIndex, when
        /// supplied, gives the position of the active profile in that array.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetHwProfileList", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetHwProfileList(uint* HwProfileList, uint HwProfileListSize, uint* RequiredSize, [global::System.Runtime.InteropServices.Optional] uint* CurrentlyActiveIndex);

        /// <summary>
        /// Extended form with MachineName, where null means local, and a null reserved pointer.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetHwProfileListExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetHwProfileListEx(uint* HwProfileList, uint HwProfileListSize, uint* RequiredSize, [global::System.Runtime.InteropServices.Optional] uint* CurrentlyActiveIndex, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// PropertyKeyCount and RequiredPropertyKeyCount count DEVPROPKEY entries, not bytes. Call
        /// with a null array to learn the count first.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDevicePropertyKeys", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDevicePropertyKeys(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, [global::System.Runtime.InteropServices.Optional] DEVPROPKEY* PropertyKeyArray, uint PropertyKeyCount, [global::System.Runtime.InteropServices.Optional] uint* RequiredPropertyKeyCount, uint Flags);

        /// <summary>
        /// PropertyType receives the type that says how the bytes are read, and sizes are in bytes.
        /// A string property "ABC" takes 8 bytes as UTF-16 with its terminator. Flags is passed as
        /// 0.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDevicePropertyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDeviceProperty(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, DEVPROPKEY* PropertyKey, DEVPROPTYPE* PropertyType, [global::System.Runtime.InteropServices.Optional] byte* PropertyBuffer, uint PropertyBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, uint Flags);

        /// <summary>
        /// PropertyType describes the bytes supplied. Deleting a property passes a null buffer,
        /// size 0 and the empty property type.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSetDevicePropertyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSetDeviceProperty(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, DEVPROPKEY* PropertyKey, DEVPROPTYPE PropertyType, [global::System.Runtime.InteropServices.Optional] byte* PropertyBuffer, uint PropertyBufferSize, uint Flags);

        /// <summary>
        /// Interface counterpart of SetupDiGetDevicePropertyKeys, with the same counting rule.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDeviceInterfacePropertyKeys", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDeviceInterfacePropertyKeys(HDEVINFO DeviceInfoSet, SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData, [global::System.Runtime.InteropServices.Optional] DEVPROPKEY* PropertyKeyArray, uint PropertyKeyCount, [global::System.Runtime.InteropServices.Optional] uint* RequiredPropertyKeyCount, uint Flags);

        /// <summary>
        /// Interface counterpart of SetupDiGetDeviceProperty. Sizes are in bytes and the type is
        /// returned through PropertyType.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDeviceInterfacePropertyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDeviceInterfaceProperty(HDEVINFO DeviceInfoSet, SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData, DEVPROPKEY* PropertyKey, DEVPROPTYPE* PropertyType, [global::System.Runtime.InteropServices.Optional] byte* PropertyBuffer, uint PropertyBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, uint Flags);

        /// <summary>
        /// Interface counterpart of SetupDiSetDeviceProperty, with the same rule for deleting a
        /// property.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSetDeviceInterfacePropertyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSetDeviceInterfaceProperty(HDEVINFO DeviceInfoSet, SP_DEVICE_INTERFACE_DATA* DeviceInterfaceData, DEVPROPKEY* PropertyKey, DEVPROPTYPE PropertyType, [global::System.Runtime.InteropServices.Optional] byte* PropertyBuffer, uint PropertyBufferSize, uint Flags);

        /// <summary>
        /// Class counterpart of the key listing. Counts are in keys rather than bytes.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassPropertyKeys", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassPropertyKeys(Guid* ClassGuid, [global::System.Runtime.InteropServices.Optional] DEVPROPKEY* PropertyKeyArray, uint PropertyKeyCount, [global::System.Runtime.InteropServices.Optional] uint* RequiredPropertyKeyCount, uint Flags);

        /// <summary>
        /// Extended form with MachineName, where null means local, and a null reserved pointer.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassPropertyKeysExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassPropertyKeysEx(Guid* ClassGuid, [global::System.Runtime.InteropServices.Optional] DEVPROPKEY* PropertyKeyArray, uint PropertyKeyCount, [global::System.Runtime.InteropServices.Optional] uint* RequiredPropertyKeyCount, uint Flags, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Class counterpart of SetupDiGetDeviceProperty, with byte sizes and the type returned
        /// through PropertyType.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassPropertyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassProperty(Guid* ClassGuid, DEVPROPKEY* PropertyKey, DEVPROPTYPE* PropertyType, [global::System.Runtime.InteropServices.Optional] byte* PropertyBuffer, uint PropertyBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, uint Flags);

        /// <summary>
        /// Extended form with MachineName and a null reserved pointer.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassPropertyExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassPropertyEx(Guid* ClassGuid, DEVPROPKEY* PropertyKey, DEVPROPTYPE* PropertyType, [global::System.Runtime.InteropServices.Optional] byte* PropertyBuffer, uint PropertyBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, uint Flags, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Class counterpart of SetupDiSetDeviceProperty.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSetClassPropertyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSetClassProperty(Guid* ClassGuid, DEVPROPKEY* PropertyKey, DEVPROPTYPE PropertyType, [global::System.Runtime.InteropServices.Optional] byte* PropertyBuffer, uint PropertyBufferSize, uint Flags);

        /// <summary>
        /// Extended form with MachineName and a null reserved pointer.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSetClassPropertyExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSetClassPropertyEx(Guid* ClassGuid, DEVPROPKEY* PropertyKey, DEVPROPTYPE PropertyType, [global::System.Runtime.InteropServices.Optional] byte* PropertyBuffer, uint PropertyBufferSize, uint Flags, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Sizes are in bytes even for strings. A 10-character REG_SZ value needs 22 bytes with its
        /// terminator, and PropertyRegDataType reports the registry type so the bytes can be
        /// decoded.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDeviceRegistryPropertyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDeviceRegistryProperty(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, SETUP_DI_REGISTRY_PROPERTY Property, [global::System.Runtime.InteropServices.Optional] uint* PropertyRegDataType, [global::System.Runtime.InteropServices.Optional] byte* PropertyBuffer, uint PropertyBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Class counterpart of the registry property read. PropertyBuffer is not optional here, so
        /// the size query passes a buffer with size 0.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassRegistryPropertyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassRegistryProperty(Guid* ClassGuid, uint Property, [global::System.Runtime.InteropServices.Optional] uint* PropertyRegDataType, byte* PropertyBuffer, uint PropertyBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Sizes are in bytes, and a null buffer with size 0 clears the property.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSetDeviceRegistryPropertyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSetDeviceRegistryProperty(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, SETUP_DI_REGISTRY_PROPERTY Property, [global::System.Runtime.InteropServices.Optional] byte* PropertyBuffer, uint PropertyBufferSize);

        /// <summary>
        /// Class counterpart of the registry property write, with MachineName and a null reserved
        /// pointer.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSetClassRegistryPropertyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSetClassRegistryProperty(Guid* ClassGuid, uint Property, [global::System.Runtime.InteropServices.Optional] byte* PropertyBuffer, uint PropertyBufferSize, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Passed by ref, so the caller's own struct is filled in place. Its cbSize must be set
        /// before the call, and the usual sequence is get, change fields, then
        /// SetupDiSetDeviceInstallParams.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDeviceInstallParamsW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDeviceInstallParams(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, ref SP_DEVINSTALL_PARAMS_W DeviceInstallParams);

        /// <summary>
        /// ClassInstallParams starts with SP_CLASSINSTALL_HEADER, so a larger parameter struct is
        /// passed through a pointer to its header. Its size is given in bytes.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassInstallParamsW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassInstallParams(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, [global::System.Runtime.InteropServices.Optional] SP_CLASSINSTALL_HEADER* ClassInstallParams, uint ClassInstallParamsSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Passed with in, so the struct goes by reference and is not written back. Its cbSize must
        /// still hold the structure size.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSetDeviceInstallParamsW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSetDeviceInstallParams(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, in SP_DEVINSTALL_PARAMS_W DeviceInstallParams);

        /// <summary>
        /// The header's InstallFunction says which DI_FUNCTION the parameters belong to, and a null
        /// pointer with size 0 clears them. SetupDiChangeState reads what is set here.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSetClassInstallParamsW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSetClassInstallParams(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, [global::System.Runtime.InteropServices.Optional] SP_CLASSINSTALL_HEADER* ClassInstallParams, uint ClassInstallParamsSize);

        /// <summary>
        /// DriverInfoData identifies the driver entry. DriverInstallParams.cbSize must be set
        /// before the call.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetDriverInstallParamsW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetDriverInstallParams(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, SP_DRVINFO_DATA_V2_W* DriverInfoData, SP_DRVINSTALL_PARAMS* DriverInstallParams);

        /// <summary>
        /// Writes back the parameters read with SetupDiGetDriverInstallParams for the same driver
        /// entry.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSetDriverInstallParamsW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSetDriverInstallParams(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, SP_DRVINFO_DATA_V2_W* DriverInfoData, SP_DRVINSTALL_PARAMS* DriverInstallParams);

        /// <summary>
        /// LargeIcon receives an icon that is released with DestroyIcon, and MiniIconIndex receives
        /// an index into the mini-icon set. Either output may be null to skip it.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiLoadClassIcon", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiLoadClassIcon(Guid* ClassGuid, [global::System.Runtime.InteropServices.Optional] HICON* LargeIcon, [global::System.Runtime.InteropServices.Optional] int* MiniIconIndex);

        /// <summary>
        /// hIcon receives an icon of the requested size that is released with DestroyIcon.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiLoadDeviceIcon", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiLoadDeviceIcon(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, uint cxIcon, uint cyIcon, uint Flags, HICON* hIcon);

        /// <summary>
        /// RECT is passed by value, and Flags choose the drawing mode. The result is the horizontal
        /// offset from the left of rc at which text can start after the icon.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiDrawMiniIcon", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern int SetupDiDrawMiniIcon(HDC hdc, RECT rc, int MiniIconIndex, uint Flags);

        /// <summary>
        /// MiniIconIndex receives the class's mini-icon index. A null ClassGuid is optional and
        /// refers to no specific class.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassBitmapIndex", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassBitmapIndex([global::System.Runtime.InteropServices.Optional] Guid* ClassGuid, int* MiniIconIndex);

        /// <summary>
        /// ClassImageListData.cbSize must be set first. The list is released with
        /// SetupDiDestroyClassImageList, not ImageList_Destroy.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassImageList", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassImageList(SP_CLASSIMAGELIST_DATA* ClassImageListData);

        /// <summary>
        /// Extended form with MachineName, where null means local, and a null reserved pointer.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassImageListExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassImageListEx(SP_CLASSIMAGELIST_DATA* ClassImageListData, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// ImageIndex receives the position of the class's image in the list from
        /// SetupDiGetClassImageList.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassImageIndex", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassImageIndex(SP_CLASSIMAGELIST_DATA* ClassImageListData, Guid* ClassGuid, int* ImageIndex);

        /// <summary>
        /// Frees everything SetupDiGetClassImageList(Ex) allocated for the list.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiDestroyClassImageList", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiDestroyClassImageList(SP_CLASSIMAGELIST_DATA* ClassImageListData);

        /// <summary>
        /// The header is passed with in. Pages are added to the header's page array, whose capacity
        /// is PropertySheetHeaderPageListSize, and RequiredSize reports how many would be needed.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetClassDevPropertySheetsW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetClassDevPropertySheets(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, in PROPSHEETHEADERW_V2 PropertySheetHeader, uint PropertySheetHeaderPageListSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, uint PropertySheetType);

        /// <summary>
        /// Prompts for a driver disk for the set or device.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiAskForOEMDisk", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiAskForOEMDisk(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Lets the user pick a driver from a supplied disk, with dialogs owned by hwndParent.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSelectOEMDrv", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSelectOEMDrv(HWND hwndParent, HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// The name buffer is measured in characters, with the usual null-buffer size query.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiClassNameFromGuidW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiClassNameFromGuid(Guid* ClassGuid, PWSTR ClassName, uint ClassNameSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Extended form with MachineName and a null reserved pointer.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiClassNameFromGuidExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiClassNameFromGuidEx(Guid* ClassGuid, PWSTR ClassName, uint ClassNameSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// One class name can map to several GUIDs, so ClassGuidListSize and RequiredSize count
        /// GUIDs and more than one may come back.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiClassGuidsFromNameW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiClassGuidsFromName(PCWSTR ClassName, Guid* ClassGuidList, uint ClassGuidListSize, uint* RequiredSize);

        /// <summary>
        /// Extended form with MachineName and a null reserved pointer.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiClassGuidsFromNameExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiClassGuidsFromNameEx(PCWSTR ClassName, Guid* ClassGuidList, uint ClassGuidListSize, uint* RequiredSize, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// HwProfile comes from SetupDiGetHwProfileList. The name buffer is measured in characters.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetHwProfileFriendlyNameW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetHwProfileFriendlyName(uint HwProfile, PWSTR FriendlyName, uint FriendlyNameSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Extended form with MachineName and a null reserved pointer.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetHwProfileFriendlyNameExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetHwProfileFriendlyNameEx(uint HwProfile, PWSTR FriendlyName, uint FriendlyNameSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, PCWSTR MachineName, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Returns a page handle and is declared without SetLastError. A page that is not added to
        /// a sheet goes back through DestroyPropertySheetPage.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetWizardPage", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HPROPSHEETPAGE SetupDiGetWizardPage(HDEVINFO DeviceInfoSet, [global::System.Runtime.InteropServices.Optional] SP_DEVINFO_DATA* DeviceInfoData, SP_INSTALLWIZARD_DATA* InstallWizardData, uint PageType, uint Flags);

        /// <summary>
        /// Writes the currently selected element into DeviceInfoData, whose cbSize must be set.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetSelectedDevice", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetSelectedDevice(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Makes the given element the selected device of the set.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiSetSelectedDevice", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiSetSelectedDevice(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData);

        /// <summary>
        /// Context must sit on a Manufacturer-section line. The function returns that line's models
        /// section name with the platform decoration that applies, sized in characters.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetActualModelsSectionW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetActualModelsSection(INFCONTEXT* Context, [global::System.Runtime.InteropServices.Optional] SP_ALTPLATFORM_INFO_V2* AlternatePlatformInfo, PWSTR InfSectionWithExt, uint InfSectionWithExtSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Returns the decorated section to use, and Extension points into InfSectionWithExt at the
        /// suffix, for example at ".NTAMD64" within "DefaultInstall.NTAMD64". Extension is valid
        /// only while that buffer is.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetActualSectionToInstallW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetActualSectionToInstall(void* InfHandle, PCWSTR InfSectionName, PWSTR InfSectionWithExt, uint InfSectionWithExtSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, [global::System.Runtime.InteropServices.Optional] PWSTR* Extension);

        /// <summary>
        /// Same as SetupDiGetActualSectionToInstall, but decorates for AlternatePlatformInfo
        /// instead of the running system when that argument is given.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetActualSectionToInstallExW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetActualSectionToInstallEx(void* InfHandle, PCWSTR InfSectionName, [global::System.Runtime.InteropServices.Optional] SP_ALTPLATFORM_INFO_V2* AlternatePlatformInfo, PWSTR InfSectionWithExt, uint InfSectionWithExtSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize, [global::System.Runtime.InteropServices.Optional] PWSTR* Extension, [global::System.Runtime.InteropServices.Optional] void* Reserved);

        /// <summary>
        /// Call with Index 0, 1, 2 and so on until it returns false, to list every section name.
        /// Size and SizeNeeded are in characters.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupEnumInfSectionsW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupEnumInfSections(void* InfHandle, uint Index, PWSTR Buffer, uint Size, [global::System.Runtime.InteropServices.Optional] uint* SizeNeeded);

        /// <summary>
        /// InfSignerInfo.cbSize must be set first. The function is declared without SetLastError,
        /// so only its BOOL result reports the outcome.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupVerifyInfFileW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupVerifyInfFile(PCWSTR InfName, [global::System.Runtime.InteropServices.Optional] SP_ALTPLATFORM_INFO_V2* AltPlatformInfo, SP_INF_SIGNER_INFO_V2_W* InfSignerInfo);

        /// <summary>
        /// Reads a custom property by name, and sizes are in bytes. PropertyRegDataType reports how
        /// to decode the bytes.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupDiGetCustomDevicePropertyW", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupDiGetCustomDeviceProperty(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* DeviceInfoData, PCWSTR CustomPropertyName, uint Flags, [global::System.Runtime.InteropServices.Optional] uint* PropertyRegDataType, byte* PropertyBuffer, uint PropertyBufferSize, [global::System.Runtime.InteropServices.Optional] uint* RequiredSize);

        /// <summary>
        /// Applies the WMI settings of the named section. It is declared without SetLastError.
        /// </summary>
        [DllImport("SETUPAPI.dll", EntryPoint = "SetupConfigureWmiFromInfSectionW", ExactSpelling = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL SetupConfigureWmiFromInfSection(void* InfHandle, PCWSTR SectionName, uint Flags);

        /// <summary>
        /// Releases icons from SetupDiLoadClassIcon and SetupDiLoadDeviceIcon. Each icon handle is
        /// destroyed once.
        /// </summary>
        [DllImport("USER32.dll", EntryPoint = "DestroyIcon", ExactSpelling = true, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL DestroyIcon(HICON hIcon);
    }
}
