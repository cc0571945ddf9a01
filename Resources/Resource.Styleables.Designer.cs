#pragma warning disable 1591

namespace Com.TalmeRex.Launcher.WinX {
	
	public partial class Resource {
		
		public partial class Xml {
			
			// aapt resource value: 0x7f150000
			public const int helpPageData = 2132082688;
			
			// aapt resource value: 0x7f150001
			public const int image_share_filepaths = 2132082689;
			
			// aapt resource value: 0x7f150002
			public const int languagesSupported = 2132082690;
			
			// aapt resource value: 0x7f150003
			public const int live_wallpaper = 2132082691;
			
			// aapt resource value: 0x7f150004
			public const int policies = 2132082692;
			
			// aapt resource value: 0x7f150005
			public const int provider_paths = 2132082693;
			
			// aapt resource value: 0x7f150006
			public const int xamarin_essentials_fileprovider_file_paths = 2132082694;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
		
		public partial class Styleable {
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
