/*
 * Each constant is a compile-time copy of a generated Resource id, so renaming a resource breaks
 * the build here instead of at runtime. Some names differ from their resource, for example the
 * unknown MIME type maps to the document icon string.
 */
namespace Com.TalmeRex.Launcher.WinX.Utility
{
    // Resource ids the media viewer uses under its own names.
    public static class TypeConstants
    {
        public const int SharedResources_MediaViewerInterop_Axml = Resource.Layout.MediaViewer;
        public const int StringResource_Error_ArgumentsError = Resource.String.unknownError_message;
        public const int StringResource_Error_NoFilesDeleted = Resource.String.errorMessage_actionFailed;
        public const int StringResource_Error_OperationFailed = Resource.String.media_viewer_operation_failed;
        public const int StringResource_ProgressMessage_ItemsDeleted = Resource.String.media_viewer_operation_completed;
        public const int StringResource_MimeType_UnknownResourceType = Resource.String.icon_document;
    }
}
