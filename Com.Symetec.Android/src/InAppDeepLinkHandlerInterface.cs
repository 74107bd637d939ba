/*
 * Binds a Java in-app deep link callback interface and the button-press object passed to it.
 * InAppDeepLinkHandlerInterfaceInAppButtonPress wraps an existing Java object and reads its deep
 * link data, message data and message ID by calling the Java getters through a shared member
 * table. Its virtual properties also have native callbacks, so a managed subclass's overrides can
 * answer when Java calls those getters. Managed handlers implement IInAppDeepLinkHandlerInterface
 * and are reached from Java through the static n_Handle callback.
 * IInAppDeepLinkHandlerInterfaceInvoker wraps a Java implementation and calls its handle method
 * through JNI, using a global reference to the object's class.
 */
using System;

using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Symetec.Android
{
	/// <summary>
	/// Nested Java class exposed as a managed peer. The only constructor is protected and takes an
	/// existing handle, so instances come from wrapping Java objects.
	/// </summary>
	[global::Android.Runtime.Register ("com/symetec/android/InAppDeepLinkHandlerInterface$InAppButtonPress", DoNotGenerateAcw=true)]
	public class InAppDeepLinkHandlerInterfaceInAppButtonPress : global::Java.Lang.Object {

		/// <summary>
		/// Member table keyed by the nested class's JNI name, where a dollar sign joins the outer
		/// and inner class names. The property getters find and invoke the Java methods through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/symetec/android/InAppDeepLinkHandlerInterface$InAppButtonPress", typeof (InAppDeepLinkHandlerInterfaceInAppButtonPress));

		/// <summary>
		/// Handle of the Java class itself, read from the member table. Unlike the invoker below,
		/// this class keeps no per-instance class reference, so it has nothing extra to release.
		/// </summary>
		internal static nint class_ref {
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
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Passes the JNI handle and ownership mode to the base class, which uses transfer to
		/// decide whether it takes over the given reference.
		/// </summary>
		protected InAppDeepLinkHandlerInterfaceInAppButtonPress (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static Delegate? cb_getDeepLinkData;
#pragma warning disable 0169
		/// <summary>
		/// Returns a delegate for n_GetDeepLinkData, created on the first call and reused
		/// afterwards; the getter's Register attribute names this method.
		/// </summary>
		static Delegate GetGetDeepLinkDataHandler ()
		{
			if (cb_getDeepLinkData == null)
				cb_getDeepLinkData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeepLinkData);
			return cb_getDeepLinkData;
		}

		/// <summary>
		/// Called from Java when getDeepLinkData runs on a managed subclass. The Java object is
		/// wrapped without taking ownership, the managed property is read, and the result becomes a
		/// local JNI handle returned to Java.
		/// </summary>
		static IntPtr n_GetDeepLinkData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppDeepLinkHandlerInterfaceInAppButtonPress __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppDeepLinkHandlerInterfaceInAppButtonPress> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.DeepLinkData);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getter virtually, so a Java subclass override takes effect. The returned
		/// local reference goes to GetObject with TransferLocalRef, which makes the wrapper its
		/// owner.
		/// </summary>
		public virtual unsafe global::Org.Json.JSONObject? DeepLinkData {
			[Register ("getDeepLinkData", "()Lorg/json/JSONObject;", "GetGetDeepLinkDataHandler")]
			get {
				// The id joins the Java method name and its JNI signature with a dot; the member
				// table uses it as the key to find and cache the method ID.
				const string __id = "getDeepLinkData.()Lorg/json/JSONObject;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getMessageData;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy delegate caching as for getDeepLinkData, here for getMessageData.
		/// </summary>
		static Delegate GetGetMessageDataHandler ()
		{
			if (cb_getMessageData == null)
				cb_getMessageData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMessageData);
			return cb_getMessageData;
		}

		/// <summary>
		/// Mirrors n_GetDeepLinkData for the message data object: the managed value is read and
		/// returned to Java as a local handle.
		/// </summary>
		static IntPtr n_GetMessageData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppDeepLinkHandlerInterfaceInAppButtonPress __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppDeepLinkHandlerInterfaceInAppButtonPress> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.MessageData);
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the message data the same way as DeepLinkData: a virtual JNI call whose returned
		/// local reference passes to the wrapper.
		/// </summary>
		public virtual unsafe global::Org.Json.JSONObject? MessageData {
			[Register ("getMessageData", "()Lorg/json/JSONObject;", "GetGetMessageDataHandler")]
			get {
				const string __id = "getMessageData.()Lorg/json/JSONObject;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getMessageId;
#pragma warning disable 0169
		static Delegate GetGetMessageIdHandler ()
		{
			if (cb_getMessageId == null)
				cb_getMessageId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMessageId);
			return cb_getMessageId;
		}

		/// <summary>
		/// Returns the managed MessageId as a plain int, so no JNI reference is created and none
		/// has to be released.
		/// </summary>
		static int n_GetMessageId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppDeepLinkHandlerInterfaceInAppButtonPress __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppDeepLinkHandlerInterfaceInAppButtonPress> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MessageId;
		}
#pragma warning restore 0169

		public virtual unsafe int MessageId {
			[Register ("getMessageId", "()I", "GetGetMessageIdHandler")]
			get {
				const string __id = "getMessageId.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.symetec.android']/interface[@name='InAppDeepLinkHandlerInterface']"
	[Register ("com/symetec/android/InAppDeepLinkHandlerInterface", "", "Com.Symetec.Android.IInAppDeepLinkHandlerInterfaceInvoker")]
	public partial interface IInAppDeepLinkHandlerInterface : IJavaObject, IDisposable
	{

		/// <summary>
		/// Register ties Handle to the two-parameter Java handle method and names the connector the
		/// runtime calls for managed implementations.
		/// </summary>
		[global::Android.Runtime.Register ("handle", "(Landroid/content/Context;Lcom/symetec/android/InAppDeepLinkHandlerInterface$InAppButtonPress;)V", "GetHandle_Landroid_content_Context_Lcom_symetec_android_InAppDeepLinkHandlerInterface_InAppButtonPress_Handler")]
		void Handle (global::Android.Content.Context? context, global::Com.Symetec.Android.InAppDeepLinkHandlerInterfaceInAppButtonPress? buttonPress);

	}

	/// <summary>
	/// Wraps Java implementations of the in-app handler interface; the interface's Register
	/// attribute names this class as its invoker.
	/// </summary>
	[global::Android.Runtime.Register ("com/symetec/android/InAppDeepLinkHandlerInterface", DoNotGenerateAcw=true)]
	internal class IInAppDeepLinkHandlerInterfaceInvoker : global::Java.Lang.Object, IInAppDeepLinkHandlerInterface {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/symetec/android/InAppDeepLinkHandlerInterface", typeof (IInAppDeepLinkHandlerInterfaceInvoker));

		/// <summary>
		/// Global reference to the wrapped object's runtime class. It is created in the
		/// constructor, used for method lookups and released in Dispose.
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

		public static IInAppDeepLinkHandlerInterface? GetObject (nint handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IInAppDeepLinkHandlerInterface> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor stores the handle. If the object does not implement the
		/// Java interface, it throws InvalidCastException naming the object's actual class.
		/// </summary>
		static nint Validate (nint handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.symetec.android.InAppDeepLinkHandlerInterface"));
			return handle;
		}

		/// <summary>
		/// Frees the class reference and zeroes it before the base dispose, so a repeated call does
		/// not delete it twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IInAppDeepLinkHandlerInterfaceInvoker (nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The cast selects the inherited JNI handle property, because this class also declares
			// a method named Handle. The local class reference is then made global and freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_handle_Landroid_content_Context_Lcom_symetec_android_InAppDeepLinkHandlerInterface_InAppButtonPress_;
#pragma warning disable 0169
		static Delegate GetHandle_Landroid_content_Context_Lcom_symetec_android_InAppDeepLinkHandlerInterface_InAppButtonPress_Handler ()
		{
			if (cb_handle_Landroid_content_Context_Lcom_symetec_android_InAppDeepLinkHandlerInterface_InAppButtonPress_ == null)
				cb_handle_Landroid_content_Context_Lcom_symetec_android_InAppDeepLinkHandlerInterface_InAppButtonPress_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Handle_Landroid_content_Context_Lcom_symetec_android_InAppDeepLinkHandlerInterface_InAppButtonPress_);
			return cb_handle_Landroid_content_Context_Lcom_symetec_android_InAppDeepLinkHandlerInterface_InAppButtonPress_;
		}

		/// <summary>
		/// Java-to-managed entry for handle. Both JNI arguments are wrapped without taking
		/// ownership, since the caller's frame owns them, and then passed to the managed Handle.
		/// </summary>
		static void n_Handle_Landroid_content_Context_Lcom_symetec_android_InAppDeepLinkHandlerInterface_InAppButtonPress_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_buttonPress)
		{
			global::Com.Symetec.Android.IInAppDeepLinkHandlerInterface __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.IInAppDeepLinkHandlerInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Symetec.Android.InAppDeepLinkHandlerInterfaceInAppButtonPress? buttonPress = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppDeepLinkHandlerInterfaceInAppButtonPress> (native_buttonPress, JniHandleOwnership.DoNotTransfer)!;
			__this.Handle (context, buttonPress);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID, found on class_ref by name and signature the first time Handle
		/// is called.
		/// </summary>
		IntPtr id_handle_Landroid_content_Context_Lcom_symetec_android_InAppDeepLinkHandlerInterface_InAppButtonPress_;
		public unsafe void Handle (global::Android.Content.Context? context, global::Com.Symetec.Android.InAppDeepLinkHandlerInterfaceInAppButtonPress? buttonPress)
		{
			if (id_handle_Landroid_content_Context_Lcom_symetec_android_InAppDeepLinkHandlerInterface_InAppButtonPress_ == IntPtr.Zero)
				id_handle_Landroid_content_Context_Lcom_symetec_android_InAppDeepLinkHandlerInterface_InAppButtonPress_ = JNIEnv.GetMethodID (class_ref, "handle", "(Landroid/content/Context;Lcom/symetec/android/InAppDeepLinkHandlerInterface$InAppButtonPress;)V");
			// Both arguments are already Java objects, so unlike the deferred link handler no
			// local references are created here and none need deleting after the call.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (context);
			__args [1] = new JValue (buttonPress);
			// Again the cast picks the JNI handle property over this class's Handle method.
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_handle_Landroid_content_Context_Lcom_symetec_android_InAppDeepLinkHandlerInterface_InAppButtonPress_, __args);
		}

	}

}
