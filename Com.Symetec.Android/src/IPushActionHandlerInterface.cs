/*
 * Exposes a Java callback interface for push actions to C# and bridges calls in both directions.
 * IPushActionHandlerInterface is the managed contract. When Java hands over an object implementing
 * it, IPushActionHandlerInterfaceInvoker wraps that object so that C# calls to Handle are
 * forwarded over JNI. In the other direction, the Register attribute on Handle names the invoker's
 * handler getter, which supplies a delegate to the n_Handle callback, so a Java call on a managed
 * implementation reaches its Handle method. The invoker holds a global class reference from
 * construction until Dispose, and looks up the Java method ID lazily on the first call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Symetec.Android {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.symetec.android']/interface[@name='PushActionHandlerInterface']"
	[global::Android.Runtime.Register ("com/symetec/android/PushActionHandlerInterface", DoNotGenerateAcw=true)]
	public interface IPushActionHandlerInterface : global::Android.Runtime.IJavaObject, global::Java.Interop.IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.symetec.android']/interface[@name='PushActionHandlerInterface']/method[@name='handle' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.symetec.android.PushMessage'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("handle", "(Landroid/content/Context;Lcom/symetec/android/PushMessage;Ljava/lang/String;)V", "GetHandle_Landroid_content_Context_Lcom_symetec_android_PushMessage_Ljava_lang_String_Handler:Com.Symetec.Android.IPushActionHandlerInterfaceInvoker, Symetec.Android.Binding")]
		void Handle (global::Android.Content.Context? context, global::Com.Symetec.Android.PushMessage? pushMessage, string? actionId);

	}

	/// <summary>
	/// Wraps a Java object that implements the interface, so C# callers get an
	/// IPushActionHandlerInterface whose Handle forwards to Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/symetec/android/PushActionHandlerInterface", DoNotGenerateAcw=true)]
	internal class IPushActionHandlerInterfaceInvoker : global::Java.Lang.Object, IPushActionHandlerInterface {

		/// <summary>
		/// JNI handle of the interface type itself; in this class only Validate uses it, to check
		/// that an incoming handle implements the interface.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/symetec/android/PushActionHandlerInterface", typeof (IPushActionHandlerInterfaceInvoker));

		/// <summary>
		/// Global reference to the concrete Java class of the wrapped object. It is created in the
		/// constructor and released in Dispose, and Handle looks up its method ID on this class.
		/// </summary>
		IntPtr class_ref;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports the wrapped object's own class rather than the interface class, unlike the
			// bound classes below, which report their declared class.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns a managed wrapper for a JNI handle; transfer tells the wrapper whether it takes
		/// ownership of that reference.
		/// </summary>
		public static IPushActionHandlerInterface? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IPushActionHandlerInterface> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs inside the base constructor call, before the base takes the handle. It fails
			// with InvalidCastException naming the actual Java class when the object does not
			// implement the interface.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.symetec.android.PushActionHandlerInterface"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Makes Dispose repeatable: the global ref is deleted once and the field is zeroed, so
			// a second call skips the delete and goes straight to base cleanup.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IPushActionHandlerInterfaceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local ref that is only valid for the current JNI call.
			// Promoting it to a global ref lets class_ref outlive the constructor, and the local
			// ref is then deleted at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (base.Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegate; it is null until the handler getter first runs and is reused for every
		/// later lookup.
		/// </summary>
		static Delegate? cb_handle_Landroid_content_Context_Lcom_symetec_android_PushMessage_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the string in the interface's Register attribute rather than
		/// called from C#; it gives the JNI layer the delegate that targets the n_Handle callback.
		/// </summary>
		static Delegate GetHandle_Landroid_content_Context_Lcom_symetec_android_PushMessage_Ljava_lang_String_Handler ()
		{
			if (cb_handle_Landroid_content_Context_Lcom_symetec_android_PushMessage_Ljava_lang_String_ == null)
				cb_handle_Landroid_content_Context_Lcom_symetec_android_PushMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Handle_Landroid_content_Context_Lcom_symetec_android_PushMessage_Ljava_lang_String_);
			return cb_handle_Landroid_content_Context_Lcom_symetec_android_PushMessage_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point when Java calls handle on a managed implementation. Each argument is wrapped
		/// with DoNotTransfer because the references belong to the Java caller, and the string is
		/// copied into a managed string before Handle runs.
		/// </summary>
		static void n_Handle_Landroid_content_Context_Lcom_symetec_android_PushMessage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_pushMessage, IntPtr native_actionId)
		{
			global::Com.Symetec.Android.IPushActionHandlerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.IPushActionHandlerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			global::Com.Symetec.Android.PushMessage? pushMessage = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.PushMessage> (native_pushMessage, JniHandleOwnership.DoNotTransfer);
			string? actionId = global::Android.Runtime.JNIEnv.GetString (native_actionId, JniHandleOwnership.DoNotTransfer);
			__this.Handle (context, pushMessage, actionId);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID cache; it stays zero until the first Handle call.
		/// </summary>
		IntPtr id_handle_Landroid_content_Context_Lcom_symetec_android_PushMessage_Ljava_lang_String_;
		public unsafe void Handle (global::Android.Content.Context? context, global::Com.Symetec.Android.PushMessage? pushMessage, string? actionId)
		{
			// The lookup uses class_ref, the object's concrete class, together with the exact JNI
			// signature. It is done once per invoker.
			if (id_handle_Landroid_content_Context_Lcom_symetec_android_PushMessage_Ljava_lang_String_ == IntPtr.Zero)
				id_handle_Landroid_content_Context_Lcom_symetec_android_PushMessage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "handle", "(Landroid/content/Context;Lcom/symetec/android/PushMessage;Ljava/lang/String;)V");
			// Makes a Java string local ref from actionId; the last line of the method deletes it
			// after the call.
			IntPtr native_actionId = JNIEnv.NewString (actionId);
			JValue* __args = stackalloc JValue [3];
			// A null managed argument is passed as a zero handle, which JNI delivers to Java as
			// null.
			__args [0] = new JValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JValue (pushMessage == null ? IntPtr.Zero : ((global::Java.Lang.Object) pushMessage).Handle);
			__args [2] = new JValue (native_actionId);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_handle_Landroid_content_Context_Lcom_symetec_android_PushMessage_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_actionId);
		}
	}

}
