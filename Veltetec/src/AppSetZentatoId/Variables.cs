namespace AppSetZentatoId
{
    /// <summary>
    /// Process-wide static settings and flags read and written from anywhere; nothing here guards
    /// concurrent access.
    /// </summary>
    public class Variables
    {
        // Zentato
        public static int ZentatoId = 0;

        // flag
        public static bool IsTeRotateing = false; // 돌리기 진행 중? 2018-12-29 
        /// <summary>
        /// Set elsewhere; nothing in these files reads it.
        /// </summary>
        public static bool IsHotPlug = false;
        public static bool IsPausing = false; // 일시정지 중?

        // path
        /// <summary>
        /// GXCapture.ini folder path. GXCapture.ini 파일 폴더 경로
        /// </summary>
        public static string SettingIniFilePath = @"C:\Users\Public\Documents";
    }
}
