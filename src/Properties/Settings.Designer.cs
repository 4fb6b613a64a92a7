namespace MEdiaSpaceOffice.Properties
{
    using System.Configuration;

    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting(), DefaultSettingValue("True")]
        public bool InterfaceKitFirst { get { return (bool)this["InterfaceKitFirst"]; } }

        [UserScopedSetting(), DefaultSettingValue("0")]
        public int InterfaceKitSerial { get { return (int)this["InterfaceKitSerial"]; } }

        [UserScopedSetting(), DefaultSettingValue("")]
        public string OfficeIP { get { return (string)this["OfficeIP"]; } set { this["OfficeIP"] = value; } }

        [UserScopedSetting(), DefaultSettingValue("9090")]
        public int OfficePort { get { return (int)this["OfficePort"]; } set { this["OfficePort"] = value; } }

        [UserScopedSetting(), DefaultSettingValue("True")]
        public bool MessageSound { get { return (bool)this["MessageSound"]; } }

        [UserScopedSetting(), DefaultSettingValue("message.wav")]
        public string MessageSoundFile { get { return (string)this["MessageSoundFile"]; } }

        [UserScopedSetting(), DefaultSettingValue("True")]
        public bool MessageFlash { get { return (bool)this["MessageFlash"]; } }

        [UserScopedSetting(), DefaultSettingValue("5")]
        public int MessageFlashCount { get { return (int)this["MessageFlashCount"]; } }

        [UserScopedSetting(), DefaultSettingValue("False")]
        public bool MessageFocus { get { return (bool)this["MessageFocus"]; } }

        [UserScopedSetting(), DefaultSettingValue("True")]
        public bool DoorbellSound { get { return (bool)this["DoorbellSound"]; } }

        [UserScopedSetting(), DefaultSettingValue("doorbell.wav")]
        public string DoorbellSoundFile { get { return (string)this["DoorbellSoundFile"]; } }

        [UserScopedSetting(), DefaultSettingValue("True")]
        public bool DoorbellFlash { get { return (bool)this["DoorbellFlash"]; } }

        [UserScopedSetting(), DefaultSettingValue("5")]
        public int DoorbellFlashCount { get { return (int)this["DoorbellFlashCount"]; } }

        [UserScopedSetting(), DefaultSettingValue("True")]
        public bool DoorbellFocus { get { return (bool)this["DoorbellFocus"]; } }

        [UserScopedSetting(), DefaultSettingValue("True")]
        public bool DoorbellEcho { get { return (bool)this["DoorbellEcho"]; } }

        [UserScopedSetting(), DefaultSettingValue("0")]
        public int DoorbellPort { get { return (int)this["DoorbellPort"]; } }

        [UserScopedSetting(), DefaultSettingValue("1")]
        public int DoorStatusPort { get { return (int)this["DoorStatusPort"]; } }

        [UserScopedSetting(), DefaultSettingValue("0")]
        public int DoorMotorPort { get { return (int)this["DoorMotorPort"]; } }

        [UserScopedSetting(), DefaultSettingValue("1.5")]
        public float DoorMotorDelay { get { return (float)this["DoorMotorDelay"]; } }

        [UserScopedSetting(), DefaultSettingValue("call.wav")]
        public string CallSoundFile { get { return (string)this["CallSoundFile"]; } }

        [UserScopedSetting(), DefaultSettingValue("0")]
        public int MotionSensorPort { get { return (int)this["MotionSensorPort"]; } }

        [UserScopedSetting(), DefaultSettingValue("Received Files")]
        public string FileTransferFolder { get { return (string)this["FileTransferFolder"]; } }
    }
}
