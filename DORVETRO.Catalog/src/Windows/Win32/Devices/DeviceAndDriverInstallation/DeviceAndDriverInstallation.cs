using global::System;
using global::System.Runtime.InteropServices;
using FILETIME = global::System.Runtime.InteropServices.ComTypes.FILETIME;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Controls;

namespace Windows.Win32.Devices.DeviceAndDriverInstallation
{
    /// <summary>
    /// Has no constructor or conversions here, so a value arrives only from native calls or as
    /// default.
    /// </summary>
    internal readonly struct HDEVINFO
    {
        internal readonly IntPtr Value;
    }

    internal readonly struct HCMNOTIFICATION
    {
        internal readonly IntPtr Value;

        internal HCMNOTIFICATION(IntPtr value) => this.Value = value;

        /// <summary>
        /// Converting to IntPtr loses nothing and is implicit; the reverse is explicit, so wrapping
        /// a raw pointer is always deliberate.
        /// </summary>
        public static implicit operator IntPtr(HCMNOTIFICATION value) => value.Value;

        public static explicit operator HCMNOTIFICATION(IntPtr value) => new HCMNOTIFICATION(value);
    }

    /// <summary>
    /// Action is a CM_NOTIFY_ACTION and EventData a CM_NOTIFY_EVENT_DATA.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal unsafe delegate uint PCM_NOTIFY_CALLBACK(HCMNOTIFICATION hNotify, void* Context, int Action, void* EventData, uint EventDataSize);

    /// <summary>
    /// Winapi means stdcall in a 32-bit x86 process and the platform default elsewhere.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal unsafe delegate uint PSP_FILE_CALLBACK_W(void* Context, uint Notification, nuint Param1, nuint Param2);

    /// <summary>
    /// Native code holds only a function pointer, so the delegate instance must stay reachable for
    /// as long as it may be called.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal unsafe delegate uint PSP_DETSIG_CMPPROC(HDEVINFO DeviceInfoSet, SP_DEVINFO_DATA* NewDeviceData, SP_DEVINFO_DATA* ExistingDeviceData, void* CompareContext);

    /// <summary>
    /// cbSize must be set to the struct size before the call. The union is as large as InstanceId:
    /// 200 chars are 400 bytes, so the struct is 4 × 4 + 400 = 416 bytes.
    /// </summary>
    internal struct CM_NOTIFY_FILTER
    {
        internal uint cbSize;
        internal uint Flags;
        /// <summary>CM_NOTIFY_FILTER_TYPE.</summary>
        internal int FilterType;
        internal uint Reserved;
        internal _u_e__Union u;

        /// <summary>
        /// All three fields share offset 0. Only the one that matches FilterType is meaningful, and
        /// writing one overwrites the others.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        internal unsafe struct _u_e__Union
        {
            /// <summary>DeviceInterface.ClassGuid.</summary>
            [FieldOffset(0)]
            internal Guid ClassGuid;
            /// <summary>DeviceHandle.hTarget.</summary>
            [FieldOffset(0)]
            internal HANDLE hTarget;
            /// <summary>DeviceInstance.InstanceId (MAX_DEVICE_ID_LEN).</summary>
            [FieldOffset(0)]
            internal fixed char InstanceId[200];
        }
    }

    /// <summary>
    /// cbSize must equal the struct size, which follows the pointer width of Reserved: 4 + 16 + 4 +
    /// 8 = 32 bytes in a 64-bit process and 4 + 16 + 4 + 4 = 28 in a 32-bit one.
    /// </summary>
    internal struct SP_DEVINFO_DATA
    {
        internal uint cbSize;
        internal Guid ClassGuid;
        internal uint DevInst;
        internal nuint Reserved;
    }

    /// <summary>
    /// Same sizes as SP_DEVINFO_DATA, 32 bytes in a 64-bit process and 28 in a 32-bit one, and
    /// cbSize must match.
    /// </summary>
    internal struct SP_DEVICE_INTERFACE_DATA
    {
        internal uint cbSize;
        internal Guid InterfaceClassGuid;
        internal uint Flags;
        internal nuint Reserved;
    }

    /// <summary>
    /// DevicePath runs on past the declared struct into the caller's buffer. cbSize holds the size
    /// of the fixed part, not of the whole allocation.
    /// </summary>
    internal struct SP_DEVICE_INTERFACE_DETAIL_DATA_W
    {
        internal uint cbSize;
        internal VariableLengthInlineArray<char> DevicePath;
    }

    internal struct SP_DEVINFO_LIST_DETAIL_DATA_W
    {
        internal uint cbSize;
        internal Guid ClassGuid;
        internal HANDLE RemoteMachineHandle;
        internal __char_263 RemoteMachineName;
    }

    internal unsafe struct INFCONTEXT
    {
        internal void* Inf;
        internal void* CurrentInf;
        internal uint Section;
        internal uint Line;
    }

    internal struct SP_INF_INFORMATION
    {
        internal uint InfStyle;
        internal uint InfCount;
        /// <summary>
        /// VersionData runs on past the struct, so the struct is usable only inside a buffer of the
        /// size the native call reports.
        /// </summary>
        internal VariableLengthInlineArray<byte> VersionData;
    }

    internal struct SP_ORIGINAL_FILE_INFO_W
    {
        internal uint cbSize;
        internal __char_260 OriginalInfName;
        internal __char_260 OriginalCatalogName;
    }

    internal struct SP_ALTPLATFORM_INFO_V2
    {
        internal uint cbSize;
        internal uint Platform;
        internal uint MajorVersion;
        internal uint MinorVersion;
        internal ushort ProcessorArchitecture;
        /// <summary>Union of Reserved and Flags.</summary>
        internal ushort Flags;
        internal uint FirstValidatedMajorVersion;
        internal uint FirstValidatedMinorVersion;
    }

    internal struct SP_INF_SIGNER_INFO_V2_W
    {
        internal uint cbSize;
        internal __char_260 CatalogFile;
        internal __char_260 DigitalSigner;
        internal __char_260 DigitalSignerVersion;
        internal uint SignerScore;
    }

    internal unsafe struct SP_FILE_COPY_PARAMS_W
    {
        internal uint cbSize;
        internal void* QueueHandle;
        internal PCWSTR SourceRootPath;
        internal PCWSTR SourcePath;
        internal PCWSTR SourceFilename;
        internal PCWSTR SourceDescription;
        internal PCWSTR SourceTagfile;
        internal PCWSTR TargetDirectory;
        internal PCWSTR TargetFilename;
        internal uint CopyStyle;
        internal void* LayoutInf;
        internal PCWSTR SecurityDescriptor;
    }

    internal struct SP_BACKUP_QUEUE_PARAMS_V2_W
    {
        internal uint cbSize;
        internal __char_260 FullInfPath;
        internal int FilenameOffset;
        internal __char_260 ReinstallInstance;
    }

    internal struct SP_DRVINFO_DATA_V2_W
    {
        internal uint cbSize;
        internal uint DriverType;
        internal nuint Reserved;
        internal __char_256 Description;
        internal __char_256 MfgName;
        internal __char_256 ProviderName;
        internal FILETIME DriverDate;
        internal ulong DriverVersion;
    }

    internal struct SP_DRVINFO_DETAIL_DATA_W
    {
        internal uint cbSize;
        internal FILETIME InfDate;
        /// <summary>
        /// Both locate the compatible ID list inside the HardwareID tail, counted from the start of
        /// that tail.
        /// </summary>
        internal uint CompatIDsOffset;
        internal uint CompatIDsLength;
        internal nuint Reserved;
        internal __char_256 SectionName;
        internal __char_260 InfFileName;
        internal __char_256 DrvDescription;
        internal VariableLengthInlineArray<char> HardwareID;
    }

    internal struct SP_DRVINSTALL_PARAMS
    {
        internal uint cbSize;
        internal uint Rank;
        internal uint Flags;
        internal nuint PrivateData;
        internal uint Reserved;
    }

    internal unsafe struct SP_DEVINSTALL_PARAMS_W
    {
        internal uint cbSize;
        internal uint Flags;
        internal uint FlagsEx;
        internal HWND hwndParent;
        /// <summary>PSP_FILE_CALLBACK_W function pointer.</summary>
        internal nint InstallMsgHandler;
        internal void* InstallMsgHandlerContext;
        internal void* FileQueue;
        internal nuint ClassInstallReserved;
        internal uint Reserved;
        internal __char_260 DriverPath;
    }

    /// <summary>
    /// Leads every class-install parameter struct, as in SP_INSTALLWIZARD_DATA, so a pointer to the
    /// whole struct can be passed as a pointer to this header. Its cbSize is the header size, not
    /// the size of the enclosing struct.
    /// </summary>
    internal struct SP_CLASSINSTALL_HEADER
    {
        internal uint cbSize;
        internal DI_FUNCTION InstallFunction;
    }

    internal struct SP_INSTALLWIZARD_DATA
    {
        internal SP_CLASSINSTALL_HEADER ClassInstallHeader;
        internal uint Flags;
        internal __HPROPSHEETPAGE_20 DynamicPages;
        internal uint NumDynamicPages;
        internal uint DynamicPageFlags;
        internal uint PrivateFlags;
        internal nint PrivateData;
        internal HWND hwndWizardDlg;
    }

    internal struct SP_CLASSIMAGELIST_DATA
    {
        internal uint cbSize;
        internal HIMAGELIST ImageList;
        internal nuint Reserved;
    }

    /// <summary>
    /// No members are named, so results are compared as raw numbers; 0 is CR_SUCCESS and also
    /// default(CONFIGRET).
    /// </summary>
    internal enum CONFIGRET : uint
    {
    }

    internal enum DI_FUNCTION : uint
    {
    }

    /// <summary>
    /// No flags are named here, so values are built by casting raw numbers and combining them with
    /// OR.
    /// </summary>
    [Flags]
    internal enum INF_STYLE : uint
    {
    }

    internal enum FILE_COMPRESSION_TYPE : uint
    {
    }

    [Flags]
    internal enum SP_COPY_STYLE : uint
    {
    }

    internal enum SETUP_FILE_OPERATION : uint
    {
    }

    [Flags]
    internal enum SETUPSCANFILEQUEUE_FLAGS : uint
    {
    }

    internal enum OEM_SOURCE_MEDIA_TYPE : uint
    {
    }

    [Flags]
    internal enum SPSVCINST_FLAGS : uint
    {
    }

    internal enum SetupFileLogInfo
    {
    }

    [Flags]
    internal enum SETUP_DI_DEVICE_CREATION_FLAGS : uint
    {
    }

    internal enum SETUP_DI_DRIVER_TYPE : uint
    {
    }

    [Flags]
    internal enum SETUP_DI_GET_CLASS_DEVS_FLAGS : uint
    {
    }

    internal enum SETUP_DI_REGISTRY_PROPERTY : uint
    {
    }
}
