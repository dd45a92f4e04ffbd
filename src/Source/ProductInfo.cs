/*
 * Holds the integer product-type codes that the Windows GetProductInfo function reports for an
 * installed edition, together with a P/Invoke declaration of that function from kernel32.
 * SysInfo.GetOSProductType calls GetProductInfo with the running OS major and minor version and
 * zeros for the service pack numbers, then switches on the returned code to choose a label of
 * Home, Pro, Server, Enterprise, Education or Education Pro. A code that the switch does not list
 * falls to its default and gives Home.
 */
using System.Runtime.InteropServices;

namespace InstallerWpfApp.Source
{
    /// <summary>
    /// Has only constants and a static extern method and keeps no state, so creating an instance
    /// adds nothing.
    /// </summary>
    public class ProductInfo
    {
        /// <summary>
        /// Zero matches no case in SysInfo.GetOSProductType and therefore gives Home.
        /// </summary>
        public const int PRODUCT_UNDEFINED = 0x00000000;
        /// <summary>
        /// ULTIMATE and PROFESSIONAL (0x30) are the two codes that SysInfo.GetOSProductType reports
        /// as Pro.
        /// </summary>
        public const int PRODUCT_ULTIMATE = 0x00000001;
        public const int PRODUCT_HOME_BASIC = 0x00000002;
        public const int PRODUCT_HOME_PREMIUM = 0x00000003;
        /// <summary>
        /// ENTERPRISE, BUSINESS, BUSINESS_N, ENTERPRISE_N, ENTERPRISE_E, the two ENTERPRISE
        /// evaluation codes and the four ENTERPRISE_S codes are the eleven values that
        /// SysInfo.GetOSProductType reports as Enterprise.
        /// </summary>
        public const int PRODUCT_ENTERPRISE = 0x00000004;
        public const int PRODUCT_HOME_BASIC_N = 0x00000005;
        public const int PRODUCT_BUSINESS = 0x00000006;
        /// <summary>
        /// SysInfo.GetOSProductType reports eleven codes as Server: 0x07 to 0x0A, 0x0C to 0x0F,
        /// 0x11, 0x12 and 0x19.
        /// </summary>
        public const int PRODUCT_STANDARD_SERVER = 0x00000007;
        public const int PRODUCT_DATACENTER_SERVER = 0x00000008;
        public const int PRODUCT_SMALLBUSINESS_SERVER = 0x00000009;
        public const int PRODUCT_ENTERPRISE_SERVER = 0x0000000A;
        /// <summary>
        /// STARTER sits at 0x0B between server codes, so an edition cannot be classified by a
        /// numeric range and has to be matched against named constants.
        /// </summary>
        public const int PRODUCT_STARTER = 0x0000000B;
        public const int PRODUCT_DATACENTER_SERVER_CORE = 0x0000000C;
        public const int PRODUCT_STANDARD_SERVER_CORE = 0x0000000D;
        public const int PRODUCT_ENTERPRISE_SERVER_CORE = 0x0000000E;
        public const int PRODUCT_ENTERPRISE_SERVER_IA64 = 0x0000000F;
        public const int PRODUCT_BUSINESS_N = 0x00000010;
        public const int PRODUCT_WEB_SERVER = 0x00000011;
        public const int PRODUCT_CLUSTER_SERVER = 0x00000012;
        public const int PRODUCT_HOME_SERVER = 0x00000013;
        public const int PRODUCT_STORAGE_EXPRESS_SERVER = 0x00000014;
        public const int PRODUCT_STORAGE_STANDARD_SERVER = 0x00000015;
        public const int PRODUCT_STORAGE_WORKGROUP_SERVER = 0x00000016;
        public const int PRODUCT_STORAGE_ENTERPRISE_SERVER = 0x00000017;
        public const int PRODUCT_SERVER_FOR_SMALLBUSINESS = 0x00000018;
        public const int PRODUCT_SMALLBUSINESS_SERVER_PREMIUM = 0x00000019;
        public const int PRODUCT_HOME_PREMIUM_N = 0x0000001A;
        public const int PRODUCT_ENTERPRISE_N = 0x0000001B;
        public const int PRODUCT_ULTIMATE_N = 0x0000001C;
        public const int PRODUCT_WEB_SERVER_CORE = 0x0000001D;
        public const int PRODUCT_MEDIUMBUSINESS_SERVER_MANAGEMENT = 0x0000001E;
        public const int PRODUCT_MEDIUMBUSINESS_SERVER_SECURITY = 0x0000001F;
        public const int PRODUCT_MEDIUMBUSINESS_SERVER_MESSAGING = 0x00000020;
        public const int PRODUCT_SERVER_FOUNDATION = 0x00000021;
        public const int PRODUCT_HOME_PREMIUM_SERVER = 0x00000022;
        /// <summary>
        /// The _V codes run consecutively from 0x23 to 0x29, and the cluster one follows later at
        /// 0x40.
        /// </summary>
        public const int PRODUCT_SERVER_FOR_SMALLBUSINESS_V = 0x00000023;
        public const int PRODUCT_STANDARD_SERVER_V = 0x00000024;
        public const int PRODUCT_DATACENTER_SERVER_V = 0x00000025;
        public const int PRODUCT_ENTERPRISE_SERVER_V = 0x00000026;
        public const int PRODUCT_DATACENTER_SERVER_CORE_V = 0x00000027;
        public const int PRODUCT_STANDARD_SERVER_CORE_V = 0x00000028;
        public const int PRODUCT_ENTERPRISE_SERVER_CORE_V = 0x00000029;
        public const int PRODUCT_HYPERV = 0x0000002A;
        public const int PRODUCT_STORAGE_EXPRESS_SERVER_CORE = 0x0000002B;
        public const int PRODUCT_STORAGE_STANDARD_SERVER_CORE = 0x0000002C;
        public const int PRODUCT_STORAGE_WORKGROUP_SERVER_CORE = 0x0000002D;
        public const int PRODUCT_STORAGE_ENTERPRISE_SERVER_CORE = 0x0000002E;
        public const int PRODUCT_STARTER_N = 0x0000002F;
        /// <summary>
        /// PROFESSIONAL is 0x30; the Pro classification in SysInfo matches this value and ULTIMATE
        /// only, not the other PROFESSIONAL variants that follow.
        /// </summary>
        public const int PRODUCT_PROFESSIONAL = 0x00000030;
        public const int PRODUCT_PROFESSIONAL_N = 0x00000031;
        public const int PRODUCT_SB_SOLUTION_SERVER = 0x00000032;
        public const int PRODUCT_SERVER_FOR_SB_SOLUTIONS = 0x00000033;
        public const int PRODUCT_STANDARD_SERVER_SOLUTIONS = 0x00000034;
        public const int PRODUCT_STANDARD_SERVER_SOLUTIONS_CORE = 0x00000035;
        public const int PRODUCT_SB_SOLUTION_SERVER_EM = 0x00000036;
        public const int PRODUCT_SERVER_FOR_SB_SOLUTIONS_EM = 0x00000037;
        public const int PRODUCT_SOLUTION_EMBEDDEDSERVER = 0x00000038;
        public const int PRODUCT_SOLUTION_EMBEDDEDSERVER_CORE = 0x00000039;
        public const int PRODUCT_PROFESSIONAL_EMBEDDED = 0x0000003A;
        public const int PRODUCT_ESSENTIALBUSINESS_SERVER_MGMT = 0x0000003B;
        public const int PRODUCT_ESSENTIALBUSINESS_SERVER_ADDL = 0x0000003C;
        public const int PRODUCT_ESSENTIALBUSINESS_SERVER_MGMTSVC = 0x0000003D;
        public const int PRODUCT_ESSENTIALBUSINESS_SERVER_ADDLSVC = 0x0000003E;
        public const int PRODUCT_SMALLBUSINESS_SERVER_PREMIUM_CORE = 0x0000003F;
        public const int PRODUCT_CLUSTER_SERVER_V = 0x00000040;
        public const int PRODUCT_EMBEDDED = 0x00000041;
        public const int PRODUCT_STARTER_E = 0x00000042;
        public const int PRODUCT_HOME_BASIC_E = 0x00000043;
        public const int PRODUCT_HOME_PREMIUM_E = 0x00000044;
        public const int PRODUCT_PROFESSIONAL_E = 0x00000045;
        public const int PRODUCT_ENTERPRISE_E = 0x00000046;
        public const int PRODUCT_ULTIMATE_E = 0x00000047;
        /// <summary>
        /// The values are not contiguous: after 0x48 the next one listed is 0x4C, and further jumps
        /// follow, such as 0x4D to 0x4F and 0x50 to 0x54, so a lookup over a range of integers
        /// would meet numbers with no name here.
        /// </summary>
        public const int PRODUCT_ENTERPRISE_EVALUATION = 0x00000048;
        public const int PRODUCT_MULTIPOINT_STANDARD_SERVER = 0x0000004C;
        public const int PRODUCT_MULTIPOINT_PREMIUM_SERVER = 0x0000004D;
        public const int PRODUCT_STANDARD_EVALUATION_SERVER = 0x0000004F;
        public const int PRODUCT_DATACENTER_EVALUATION_SERVER = 0x00000050;
        public const int PRODUCT_ENTERPRISE_N_EVALUATION = 0x00000054;
        public const int PRODUCT_EMBEDDED_AUTOMOTIVE = 0x00000055;
        public const int PRODUCT_EMBEDDED_INDUSTRY_A = 0x00000056;
        public const int PRODUCT_THINPC = 0x00000057;
        public const int PRODUCT_EMBEDDED_A = 0x00000058;
        public const int PRODUCT_EMBEDDED_INDUSTRY = 0x00000059;
        public const int PRODUCT_EMBEDDED_E = 0x0000005A;
        public const int PRODUCT_EMBEDDED_INDUSTRY_E = 0x0000005B;
        public const int PRODUCT_EMBEDDED_INDUSTRY_A_E = 0x0000005C;
        public const int PRODUCT_STORAGE_WORKGROUP_EVALUATION_SERVER = 0x0000005F;
        public const int PRODUCT_STORAGE_STANDARD_EVALUATION_SERVER = 0x00000060;
        public const int PRODUCT_CORE_ARM = 0x00000061;
        public const int PRODUCT_CORE_N = 0x00000062;
        public const int PRODUCT_CORE_COUNTRYSPECIFIC = 0x00000063;
        public const int PRODUCT_CORE_SINGLELANGUAGE = 0x00000064;
        public const int PRODUCT_CORE = 0x00000065;
        public const int PRODUCT_PROFESSIONAL_WMC = 0x00000067;
        public const int PRODUCT_EMBEDDED_INDUSTRY_EVAL = 0x00000069;
        public const int PRODUCT_EMBEDDED_INDUSTRY_E_EVAL = 0x0000006A;
        public const int PRODUCT_EMBEDDED_EVAL = 0x0000006B;
        public const int PRODUCT_EMBEDDED_E_EVAL = 0x0000006C;
        public const int PRODUCT_NANO_SERVER = 0x0000006D;
        public const int PRODUCT_CLOUD_STORAGE_SERVER = 0x0000006E;
        public const int PRODUCT_CORE_CONNECTED = 0x0000006F;
        public const int PRODUCT_PROFESSIONAL_STUDENT = 0x00000070;
        public const int PRODUCT_CORE_CONNECTED_N = 0x00000071;
        public const int PRODUCT_PROFESSIONAL_STUDENT_N = 0x00000072;
        public const int PRODUCT_CORE_CONNECTED_SINGLELANGUAGE = 0x00000073;
        public const int PRODUCT_CORE_CONNECTED_COUNTRYSPECIFIC = 0x00000074;
        public const int PRODUCT_CONNECTED_CAR = 0x00000075;
        public const int PRODUCT_INDUSTRY_HANDHELD = 0x00000076;
        public const int PRODUCT_PPI_PRO = 0x00000077;
        public const int PRODUCT_ARM64_SERVER = 0x00000078;
        /// <summary>
        /// EDUCATION (0x79) and EDUCATION_N (0x7A) are reported as Education.
        /// </summary>
        public const int PRODUCT_EDUCATION = 0x00000079;
        public const int PRODUCT_EDUCATION_N = 0x0000007A;
        public const int PRODUCT_IOTUAP = 0x0000007B;
        public const int PRODUCT_CLOUD_HOST_INFRASTRUCTURE_SERVER = 0x0000007C;
        public const int PRODUCT_ENTERPRISE_S = 0x0000007D;
        public const int PRODUCT_ENTERPRISE_S_N = 0x0000007E;
        public const int PRODUCT_PROFESSIONAL_S = 0x0000007F;
        public const int PRODUCT_PROFESSIONAL_S_N = 0x00000080;
        public const int PRODUCT_ENTERPRISE_S_EVALUATION = 0x00000081;
        public const int PRODUCT_ENTERPRISE_S_N_EVALUATION = 0x00000082;
        /// <summary>
        /// Another jump follows here, from 0x82 straight to 0x87.
        /// </summary>
        public const int PRODUCT_HOLOGRAPHIC = 0x00000087;
        public const int PRODUCT_HOLOGRAPHIC_BUSINESS = 0x00000088;
        public const int PRODUCT_PRO_SINGLE_LANGUAGE = 0x0000008A;
        public const int PRODUCT_PRO_CHINA = 0x0000008B;
        public const int PRODUCT_ENTERPRISE_SUBSCRIPTION = 0x0000008C;
        public const int PRODUCT_ENTERPRISE_SUBSCRIPTION_N = 0x0000008D;
        public const int PRODUCT_DATACENTER_NANO_SERVER = 0x0000008F;
        public const int PRODUCT_STANDARD_NANO_SERVER = 0x00000090;
        public const int PRODUCT_DATACENTER_A_SERVER_CORE = 0x00000091;
        public const int PRODUCT_STANDARD_A_SERVER_CORE = 0x00000092;
        public const int PRODUCT_DATACENTER_WS_SERVER_CORE = 0x00000093;
        public const int PRODUCT_STANDARD_WS_SERVER_CORE = 0x00000094;
        public const int PRODUCT_UTILITY_VM = 0x00000095;
        public const int PRODUCT_DATACENTER_EVALUATION_SERVER_CORE = 0x0000009F;
        public const int PRODUCT_STANDARD_EVALUATION_SERVER_CORE = 0x000000A0;
        public const int PRODUCT_PRO_WORKSTATION = 0x000000A1;
        public const int PRODUCT_PRO_WORKSTATION_N = 0x000000A2;
        /// <summary>
        /// PRO_FOR_EDUCATION (0xA4) and PRO_FOR_EDUCATION_N (0xA5) are reported as Education Pro,
        /// kept apart from the Education label.
        /// </summary>
        public const int PRODUCT_PRO_FOR_EDUCATION = 0x000000A4;
        public const int PRODUCT_PRO_FOR_EDUCATION_N = 0x000000A5;
        public const int PRODUCT_AZURE_SERVER_CORE = 0x000000A8;
        public const int PRODUCT_AZURE_NANO_SERVER = 0x000000A9;
        public const int PRODUCT_ENTERPRISEG = 0x000000AB;
        public const int PRODUCT_ENTERPRISEGN = 0x000000AC;
        public const int PRODUCT_SERVERRDSH = 0x000000AF;
        public const int PRODUCT_CLOUD = 0x000000B2;
        public const int PRODUCT_CLOUDN = 0x000000B3;
        public const int PRODUCT_HUBOS = 0x000000B4;
        public const int PRODUCT_ONECOREUPDATEOS = 0x000000B6;
        public const int PRODUCT_CLOUDE = 0x000000B7;
        public const int PRODUCT_IOTOS = 0x000000B9;
        /// <summary>
        /// The uppercase 0X prefix is accepted by C# the same as 0x, so the value is 0xBA.
        /// </summary>
        public const int PRODUCT_CLOUDEN = 0X000000BA;
        public const int PRODUCT_IOTEDGEOS = 0x000000BB;
        public const int PRODUCT_IOTENTERPRISE = 0x000000BC;
        public const int PRODUCT_LITE = 0x000000BD;
        public const int PRODUCT_IOTENTERPRISES = 0x000000BF;
        public const int PRODUCT_XBOX_SYSTEMOS = 0x000000C0;
        public const int PRODUCT_XBOX_GAMEOS = 0x000000C2;
        public const int PRODUCT_XBOX_ERAOS = 0x000000C3;
        public const int PRODUCT_XBOX_DURANGOHOSTOS = 0x000000C4;
        public const int PRODUCT_XBOX_SCARLETTHOSTOS = 0x000000C5;
        public const int PRODUCT_XBOX_KEYSTONE = 0x000000C6;
        public const int PRODUCT_AZURE_SERVER_CLOUDHOST = 0x000000C7;
        public const int PRODUCT_AZURE_SERVER_CLOUDMOS = 0x000000C8;
        public const int PRODUCT_CLOUDEDITIONN = 0x000000CA;
        public const int PRODUCT_CLOUDEDITION = 0x000000CB;
        /// <summary>
        /// The last three codes jump to 0x196 through 0x198, above one byte, which the int fields
        /// hold without change.
        /// </summary>
        public const int PRODUCT_AZURESTACKHCI_SERVER_CORE = 0x00000196;
        public const int PRODUCT_DATACENTER_SERVER_AZURE_EDITION = 0x00000197;
        public const int PRODUCT_DATACENTER_SERVER_CORE_AZURE_EDITION = 0x00000198;

        /// <summary>
        /// The default marshalling reads the bool return as a 4-byte Win32 BOOL, and the out int
        /// receives the product type. SetLastError is not set, so no error code is kept after a
        /// failure. SysInfo.GetOSProductType treats a false return, or any exception from the call,
        /// as Home.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool GetProductInfo(
             int dwOSMajorVersion,
             int dwOSMinorVersion,
             int dwSpMajorVersion,
             int dwSpMinorVersion,
             out int pdwReturnedProductType);
    }
}
