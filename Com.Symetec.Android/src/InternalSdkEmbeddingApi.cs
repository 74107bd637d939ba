/*
 * Binds a Java annotation type that carries a purpose string, so managed code can read it.
 * IInternalSdkEmbeddingApi extends the Java annotation interface. IInternalSdkEmbeddingApiInvoker
 * wraps a Java annotation instance, keeps a global reference to its runtime class, and calls
 * purpose, annotationType, equals, hashCode and toString on it through JNI, caching each method ID
 * on first use. Each of these methods also has a static n_ callback and a lazily created delegate
 * for when Java calls into a managed object. The constructor sets class_ref before any call can
 * use it, and Dispose releases it.
 */
using System;
using System.Text;

using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Symetec.Android
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.symetec.android']/interface[@name='InternalSdkEmbeddingApi']"
	[Register ("com/symetec/android/InternalSdkEmbeddingApi", "", "Com.Symetec.Android.IInternalSdkEmbeddingApiInvoker")]
	public partial interface IInternalSdkEmbeddingApi : global::Java.Lang.Annotation.IAnnotation, global::System.IDisposable
	{

		/// <summary>
		/// Bound to the annotation element purpose, which returns a Java string; the connector name
		/// points the runtime to GetPurposeHandler.
		/// </summary>
		[Register ("purpose", "()Ljava/lang/String;", "GetPurposeHandler")]
		string Purpose ();

	}

	/// <summary>
	/// Wraps a Java object that implements the annotation interface; the interface's Register
	/// attribute names this class as its invoker.
	/// </summary>
	[global::Android.Runtime.Register ("com/symetec/android/InternalSdkEmbeddingApi", DoNotGenerateAcw=true)]
	internal class IInternalSdkEmbeddingApiInvoker : global::Java.Lang.Object, IInternalSdkEmbeddingApi {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/symetec/android/InternalSdkEmbeddingApi", typeof (IInternalSdkEmbeddingApiInvoker));

		/// <summary>
		/// Global reference to the annotation object's runtime class; every method ID below is
		/// looked up on it.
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

		public static IInternalSdkEmbeddingApi? GetObject (nint handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IInternalSdkEmbeddingApi> (handle, transfer);
		}

		/// <summary>
		/// Called inside the base constructor call, so an incompatible handle raises
		/// InvalidCastException, naming its Java class, before the base class stores it.
		/// </summary>
		static nint Validate (nint handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.symetec.android.InternalSdkEmbeddingApi"));
			return handle;
		}

		/// <summary>
		/// Deletes and zeroes the class reference before the base dispose, so a second Dispose does
		/// not delete it again.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Promotes the object's class from a local to a global reference so it stays valid across
		/// calls, then frees the local one.
		/// </summary>
		public IInternalSdkEmbeddingApiInvoker (nint handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_purpose;
#pragma warning disable 0169
		static Delegate GetPurposeHandler ()
		{
			if (cb_purpose == null)
				cb_purpose = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Purpose);
			return cb_purpose;
		}

		/// <summary>
		/// Java-to-managed path for purpose: the managed result is copied into a new Java string
		/// and returned to Java as a local reference.
		/// </summary>
		static IntPtr n_Purpose (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.IInternalSdkEmbeddingApi __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.IInternalSdkEmbeddingApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Purpose ());
		}
#pragma warning restore 0169

		IntPtr id_purpose;
		/// <summary>
		/// Looks up the method ID once, then calls purpose. TransferLocalRef lets GetString convert
		/// the returned Java string and release its local reference.
		/// </summary>
		public unsafe string Purpose ()
		{
			if (id_purpose == IntPtr.Zero)
				id_purpose = JNIEnv.GetMethodID (class_ref, "purpose", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_purpose), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_annotationType;
#pragma warning disable 0169
		static Delegate GetAnnotationTypeHandler ()
		{
			if (cb_annotationType == null)
				cb_annotationType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AnnotationType);
			return cb_annotationType;
		}

		/// <summary>
		/// Returns the managed AnnotationType result to Java as a local JNI handle.
		/// </summary>
		static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.IInternalSdkEmbeddingApi __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.IInternalSdkEmbeddingApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AnnotationType ());
		}
#pragma warning restore 0169

		IntPtr id_annotationType;
		/// <summary>
		/// Returns the Java Class object for the annotation type, and the wrapper takes ownership
		/// of the returned local reference.
		/// </summary>
		public unsafe global::Java.Lang.Class AnnotationType ()
		{
			if (id_annotationType == IntPtr.Zero)
				id_annotationType = JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (JNIEnv.CallObjectMethod  (Handle, id_annotationType), JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate? cb_equals_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetEquals_Ljava_lang_Object_Handler ()
		{
			if (cb_equals_Ljava_lang_Object_ == null)
				cb_equals_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Equals_Ljava_lang_Object_);
			return cb_equals_Ljava_lang_Object_;
		}

		/// <summary>
		/// Wraps the compared Java object without taking ownership, since the calling frame owns
		/// it, and returns the managed Equals result to Java.
		/// </summary>
		static bool n_Equals_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
		{
			global::Com.Symetec.Android.IInternalSdkEmbeddingApi __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.IInternalSdkEmbeddingApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object? obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.Equals (obj);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_equals_Ljava_lang_Object_;
		/// <summary>
		/// Passes obj as the single JNI argument to Java equals and returns Java's boolean result.
		/// </summary>
		public unsafe bool Equals (global::Java.Lang.Object? obj)
		{
			if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
				id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (obj);
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_equals_Ljava_lang_Object_, __args);
			return __ret;
		}

		static Delegate? cb_hashCode;
#pragma warning disable 0169
		static Delegate GetGetHashCodeHandler ()
		{
			if (cb_hashCode == null)
				cb_hashCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetHashCode);
			return cb_hashCode;
		}

		static int n_GetHashCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.IInternalSdkEmbeddingApi __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.IInternalSdkEmbeddingApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.GetHashCode ();
		}
#pragma warning restore 0169

		IntPtr id_hashCode;
		/// <summary>
		/// Java hashCode returns an int directly, so no reference needs converting or freeing.
		/// </summary>
		public unsafe int GetHashCode ()
		{
			if (id_hashCode == IntPtr.Zero)
				id_hashCode = JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
			return JNIEnv.CallIntMethod (Handle, id_hashCode);
		}

		static Delegate? cb_toString;
#pragma warning disable 0169
		static Delegate GetToStringHandler ()
		{
			if (cb_toString == null)
				cb_toString = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToString);
			return cb_toString;
		}

		/// <summary>
		/// Copies the managed string into a new Java string, which Java receives as a local
		/// reference.
		/// </summary>
		static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.IInternalSdkEmbeddingApi __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.IInternalSdkEmbeddingApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.ToString ());
		}
#pragma warning restore 0169

		IntPtr id_toString;
		/// <summary>
		/// Calls Java toString. The result is converted with TransferLocalRef, which also releases
		/// the returned local reference.
		/// </summary>
		public unsafe string? ToString ()
		{
			if (id_toString == IntPtr.Zero)
				id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
		}

	}

}
