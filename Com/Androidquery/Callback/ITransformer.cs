// The binding generator's interface com.androidquery.callback.Transformer (turns the data of an ajax
// response into an object); the app passes it only as a type.
using System;
using Android.Runtime;

namespace Com.Androidquery.Callback {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.androidquery.callback']/interface[@name='Transformer']"
	[Register ("com/androidquery/callback/Transformer", "", "")]
	public partial interface ITransformer : IJavaObject {
	}
}
