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

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool InterfaceKitFirst
        {
            get { return ((bool)(this["InterfaceKitFirst"])); }
            set { this["InterfaceKitFirst"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("0")]
        public int InterfaceKitSerial
        {
            get { return ((int)(this["InterfaceKitSerial"])); }
            set { this["InterfaceKitSerial"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string OfficeIP
        {
            get { return ((string)(this["OfficeIP"])); }
            set { this["OfficeIP"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("9090")]
        public int OfficePort
        {
            get { return ((int)(this["OfficePort"])); }
            set { this["OfficePort"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool MessageSound
        {
            get { return ((bool)(this["MessageSound"])); }
            set { this["MessageSound"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("message.wav")]
        public string MessageSoundFile
        {
            get { return ((string)(this["MessageSoundFile"])); }
            set { this["MessageSoundFile"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool MessageFlash
        {
            get { return ((bool)(this["MessageFlash"])); }
            set { this["MessageFlash"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("5")]
        public int MessageFlashCount
        {
            get { return ((int)(this["MessageFlashCount"])); }
            set { this["MessageFlashCount"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("False")]
        public bool MessageFocus
        {
            get { return ((bool)(this["MessageFocus"])); }
            set { this["MessageFocus"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool DoorbellSound
        {
            get { return ((bool)(this["DoorbellSound"])); }
            set { this["DoorbellSound"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("doorbell.wav")]
        public string DoorbellSoundFile
        {
            get { return ((string)(this["DoorbellSoundFile"])); }
            set { this["DoorbellSoundFile"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool DoorbellFlash
        {
            get { return ((bool)(this["DoorbellFlash"])); }
            set { this["DoorbellFlash"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("5")]
        public int DoorbellFlashCount
        {
            get { return ((int)(this["DoorbellFlashCount"])); }
            set { this["DoorbellFlashCount"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool DoorbellFocus
        {
            get { return ((bool)(this["DoorbellFocus"])); }
            set { this["DoorbellFocus"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool DoorbellEcho
        {
            get { return ((bool)(this["DoorbellEcho"])); }
            set { this["DoorbellEcho"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("0")]
        public int DoorbellPort
        {
            get { return ((int)(this["DoorbellPort"])); }
            set { this["DoorbellPort"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("1")]
        public int DoorStatusPort
        {
            get { return ((int)(this["DoorStatusPort"])); }
            set { this["DoorStatusPort"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("0")]
        public int DoorMotorPort
        {
            get { return ((int)(this["DoorMotorPort"])); }
            set { this["DoorMotorPort"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("1.5")]
        public float DoorMotorDelay
        {
            get { return ((float)(this["DoorMotorDelay"])); }
            set { this["DoorMotorDelay"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("call.wav")]
        public string CallSoundFile
        {
            get { return ((string)(this["CallSoundFile"])); }
            set { this["CallSoundFile"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("0")]
        public int MotionSensorPort
        {
            get { return ((int)(this["MotionSensorPort"])); }
            set { this["MotionSensorPort"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("Received Files")]
        public string FileTransferFolder
        {
            get { return ((string)(this["FileTransferFolder"])); }
            set { this["FileTransferFolder"] = value; }
        }
    }
}
