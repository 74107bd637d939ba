/*
 * Lets managed code and Java call each other through a Java callback interface for deferred deep
 * links. Managed classes implement IDeferredDeepLinkHandlerInterface. When Java calls handle on
 * such an object, the runtime gets a delegate from GetHandle_..._Handler, and its static n_Handle
 * method wraps the four JNI arguments as managed objects and forwards them. A Java object that
 * implements the interface is wrapped in IDeferredDeepLinkHandlerInterfaceInvoker, which keeps a
 * global reference to the object's class and calls handle through JNI. The constructor creates
 * that class reference before Handle can use it, and Dispose releases it.
 */
using System;
using System.Text;

using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Symetec.Android
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.symetec.android']/interface[@name='DeferredDeepLinkHandlerInterface']"
	[Register ("com/symetec/android/DeferredDeepLinkHandlerInterface", "", "Com.Symetec.Android.IDeferredDeepLinkHandlerInterfaceInvoker")]
	public partial interface IDeferredDeepLinkHandlerInterface : IJavaObject, IDisposable
	{

		/// <summary>
		/// Register pairs the managed method with the Java method name and JNI signature. It also
		/// names the static method the runtime calls to get the native callback when a managed
		/// class implements this interface.
		/// </summary>
		[global::Android.Runtime.Register ("handle", "(Landroid/content/Context;Lcom/symetec/android/DeferredDeepLinkHelper$DeepLinkResolution;Ljava/lang/String;Lcom/symetec/android/DeferredDeepLinkHelper$DeepLink;)V", "GetHandle_Landroid_content_Context_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLinkResolution_Ljava_lang_String_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLink_Handler")]
		void Handle (global::Android.Content.Context? context, global::Com.Symetec.Android.DeferredDeepLinkHelper.DeepLinkResolution? resolution, string? link, global::Com.Symetec.Android.DeferredDeepLinkHelper.DeepLink? data);

	}

	/// <summary>
	/// Wraps a Java object that implements the interface, and the interface's Register attribute
	/// names this class as its invoker. DoNotGenerateAcw means no Java-side class is produced for
	/// it, since it only calls into an existing Java object.
	/// </summary>
	[global::Android.Runtime.Register ("com/symetec/android/DeferredDeepLinkHandlerInterface", DoNotGenerateAcw=true)]
	internal class IDeferredDeepLinkHandlerInterfaceInvoker : global::Java.Lang.Object, IDeferredDeepLinkHandlerInterface {

		/// <summary>
		/// Member table keyed by the interface's JNI name; java_class_ref reads the interface's
		/// class handle from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/symetec/android/DeferredDeepLinkHandlerInterface", typeof (IDeferredDeepLinkHandlerInterfaceInvoker));

		/// <summary>
		/// Global reference to the wrapped object's runtime class, set in the constructor and
		/// released in Dispose. The method ID in Handle is looked up on this class rather than on
		/// the interface.
		/// </summary>
		nint class_ref;

		static nint java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}


		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static IDeferredDeepLinkHandlerInterface? GetObject (nint handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IDeferredDeepLinkHandlerInterface> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a handle whose object does not implement the
		/// Java interface throws InvalidCastException before the base class takes it over. The
		/// message names the object's actual Java class.
		/// </summary>
		static nint Validate (nint handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.symetec.android.DeferredDeepLinkHandlerInterface"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and zeroes it, so a second Dispose call skips the
		/// delete; the base class then deals with the instance reference.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Gets the object's class as a local reference, promotes it to a global one that can
		/// outlive this JNI frame, and frees the local reference straight away.
		/// </summary>
		public IDeferredDeepLinkHandlerInterfaceInvoker (nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegate; the getter creates it on the first request and returns the same
		/// instance afterwards.
		/// </summary>
		static Delegate? cb_handle_Landroid_content_Context_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLinkResolution_Ljava_lang_String_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLink_;
#pragma warning disable 0169
		static Delegate GetHandle_Landroid_content_Context_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLinkResolution_Ljava_lang_String_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLink_Handler ()
		{
			if (cb_handle_Landroid_content_Context_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLinkResolution_Ljava_lang_String_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLink_ == null)
				cb_handle_Landroid_content_Context_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLinkResolution_Ljava_lang_String_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLink_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_V) n_Handle_Landroid_content_Context_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLinkResolution_Ljava_lang_String_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLink_);
			return cb_handle_Landroid_content_Context_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLinkResolution_Ljava_lang_String_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLink_;
		}

		/// <summary>
		/// Entry point Java reaches when handle is called on a managed implementation. Each JNI
		/// handle is wrapped with DoNotTransfer because the calling frame owns those references,
		/// the Java string is copied into a managed string, and the call goes on to the managed
		/// object's Handle.
		/// </summary>
		static void n_Handle_Landroid_content_Context_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLinkResolution_Ljava_lang_String_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLink_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_resolution, IntPtr native_link, IntPtr native_data)
		{
			global::Com.Symetec.Android.IDeferredDeepLinkHandlerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.IDeferredDeepLinkHandlerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Symetec.Android.DeferredDeepLinkHelper.DeepLinkResolution? resolution = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.DeferredDeepLinkHelper.DeepLinkResolution> (native_resolution, JniHandleOwnership.DoNotTransfer)!;
			string? link = JNIEnv.GetString (native_link, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Symetec.Android.DeferredDeepLinkHelper.DeepLink? data = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.DeferredDeepLinkHelper.DeepLink> (native_data, JniHandleOwnership.DoNotTransfer)!;
			__this.Handle (context, resolution, link, data);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cached per instance, looked up by name and signature on class_ref the first
		/// time Handle runs.
		/// </summary>
		IntPtr id_handle_Landroid_content_Context_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLinkResolution_Ljava_lang_String_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLink_;
		public unsafe void Handle (global::Android.Content.Context? context, global::Com.Symetec.Android.DeferredDeepLinkHelper.DeepLinkResolution? resolution, string? link, global::Com.Symetec.Android.DeferredDeepLinkHelper.DeepLink? data)
		{
			if (id_handle_Landroid_content_Context_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLinkResolution_Ljava_lang_String_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLink_ == IntPtr.Zero)
				id_handle_Landroid_content_Context_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLinkResolution_Ljava_lang_String_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLink_ = JNIEnv.GetMethodID (class_ref, "handle", "(Landroid/content/Context;Lcom/symetec/android/DeferredDeepLinkHelper$DeepLinkResolution;Ljava/lang/String;Lcom/symetec/android/DeferredDeepLinkHelper$DeepLink;)V");
			// Copies the managed string into a new Java string held as a local reference, which is
			// deleted after the call so repeated calls do not pile up local references.
			IntPtr native_link = JNIEnv.NewString (link);
			// Arguments are filled in the order of the JNI signature: context, resolution, link,
			// data.
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (context);
			__args [1] = new JValue (resolution);
			__args [2] = new JValue (native_link);
			__args [3] = new JValue (data);
			JNIEnv.CallVoidMethod  (Handle, id_handle_Landroid_content_Context_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLinkResolution_Ljava_lang_String_Lcom_symetec_android_DeferredDeepLinkHelper_DeepLink_, __args);
			JNIEnv.DeleteLocalRef (native_link);
		}

	}

}
