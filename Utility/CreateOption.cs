/*
 * New-item choices, with values 0 to 6. The Create* names alias Folder, TxtFile, ExcelFile and
 * PowerpointFile, so WordFile has no alias.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum CreateOption
    {
        None,
        Folder,
        TxtFile,
        WordFile,
        ExcelFile,
        PowerpointFile,
        CreateFile,
        CreateFolder = Folder,
        CreateTxt = TxtFile,
        CreateXls = ExcelFile,
        CreatePpt = PowerpointFile
    }
}
