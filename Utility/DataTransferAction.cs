/*
 * Kinds of remote drive transfer, with None as 0 for no transfer.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public enum DataTransferAction
    {
        None,
        UploadToRemoteDrive,
        DownloadFromRemoteDrive,
        CopyRemoteDriveToRemoteDrive
    }
}
