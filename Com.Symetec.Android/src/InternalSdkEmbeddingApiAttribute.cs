/*
 * Mirrors a Java annotation as a C# attribute for marking bound members; Purpose maps to the
 * annotation's purpose element.
 */
namespace Com.Symetec.Android {

	// Metadata.xml XPath annotation reference: path="/api/package[@name='com.symetec.android']/annotation[@name='InternalSdkEmbeddingApi']"
	[global::Android.Runtime.Annotation ("com.symetec.android.InternalSdkEmbeddingApi")]
	public class InternalSdkEmbeddingApiAttribute : global::System.Attribute {

		public InternalSdkEmbeddingApiAttribute () {}

		[global::Android.Runtime.Register ("purpose")]
		public global::System.String? Purpose { get; set; }
	}
}
