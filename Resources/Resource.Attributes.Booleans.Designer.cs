namespace Com.TalmeRex.Launcher.WinX {
	using System;
	
	
	public partial class Resource {
		public partial class Attribute {
			static Attribute() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private Attribute() {
			}
		}
		public partial class @Boolean {
			
			public const int abc_action_bar_embed_tabs = 2131034112;
			public const int abc_config_actionMenuItemAllCaps = 2131034113;
			public const int mtrl_btn_textappearance_all_caps = 2131034114;
			static @Boolean() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			private @Boolean() {
			}
		}
	}
}
