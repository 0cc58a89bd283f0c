/*
 * Groups shared enums as nested types of one class, so callers write Enums.X. Several enums pin
 * explicit numbers (a 100-series for drive states, a 101-series for features and modules), which
 * matters wherever values are stored or sent as integers; the Description attributes hold display
 * text that can be read through System.ComponentModel.
 */
using System.ComponentModel;

namespace pelteRa.ApiModels
{
    public class Enums
    {
        public enum ApplicationTypeEnum
        {
            /// <summary>
            /// Exempted is 0, so an unset field of this type reads as Exempted.
            /// </summary>
            Exempted = 0,
            Blacklist = 1
        }

        public enum ClientColorTheme
        {
            /// <summary>
            /// No explicit values here or in ClientTheme, so numbering starts at 0 in declaration
            /// order and reordering members changes stored numbers.
            /// </summary>
            Red,
            Blue,
            Yellow,
            Green,
            White,
            Orange,
            Teal,
            Brown,
            Lime,
            Silver,
            Black,
        }

        public enum ClientTheme
        {
            Dark, Light    
        }

        public enum DriveStatus
        {
            /// <summary>
            /// States run contiguously from 100 to 108; default(DriveStatus) is 0, which matches no
            /// named member.
            /// </summary>
            Pending = 100,
            BurnStarted = 101,
            BurnCompleted = 102,
            BurnFailed = 103,
            BurnAborted = 104,
            ChecksumVerification = 105,
            ChecksumVerified = 106,
            ChecksumFailed = 107,
            Formatting = 108
        }

        public enum EduDriveFeatureEnum
        {
            [Description("Burn Drive")]
            BurnDrive = 101,
            [Description("Video Play")]
            VideoPlay = 102,
            [Description("Mock Attempted")]
            MockAttempted = 103,
            [Description("Grant Android Burn Drive")]
            AndroidBurnDrive = 104,
            [Description("Multiplied Drive Video Play")]
            VideoPlayMultiplier = 105
        }

        public enum EduDriveModuleEnum
        {
            Training = 101,
            Mock = 102,
            OnlineUpload = 103
        }

        public enum LicenseStatusEnum
        {
            /// <summary>
            /// InActive is 0, so an unset license status reads as InActive.
            /// </summary>
            InActive = 0,
            Suspended = 1,
            Expired = 2,
            Active = 3
        }

        public enum SupportActionEnum
        {
            /// <summary>
            /// None takes the implicit value 0 and is the default.
            /// </summary>
            [Description("None")]
            None,
            [Description("Send Data")]
            SendData,
            [Description("Receive Data")]
            ReceiveData
        }
    }
}
