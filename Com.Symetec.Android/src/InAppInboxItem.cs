/*
 * Gives C# access to a Java inbox item object through JNI. Each property getter invokes the
 * matching Java getter by its name-and-signature key and converts the result. Java objects come
 * back as local refs owned by the new wrapper, strings are copied into managed strings, and int
 * and boolean values are returned as they are. Each getter also has a static n_ callback and a
 * handler getter that lazily builds and caches a delegate to it. When Java calls the method on an
 * object whose managed type overrides the property, the managed override supplies the value. All
 * members share one static JniPeerMembers table for the Java class.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Symetec.Android {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.symetec.android']/class[@name='InAppInboxItem']"
	[global::Android.Runtime.Register ("com/symetec/android/InAppInboxItem", DoNotGenerateAcw=true)]
	public class InAppInboxItem : global::Java.Lang.Object {
		/// <summary>
		/// Shared JNI metadata for the Java class; every getter below resolves its Java method
		/// through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/symetec/android/InAppInboxItem", typeof (InAppInboxItem));

		/// <summary>
		/// Handle of the Java class, available to other code in this assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports the declared Java class from the shared table.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor in this class. It wraps an existing Java object, and transfer tells
		/// the base whether the wrapper takes ownership of javaReference.
		/// </summary>
		protected InAppInboxItem (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate cache for the getAvailableFrom callback; it stays null until its handler getter
		/// first runs. Every cb_ field below follows the same pattern.
		/// </summary>
		static Delegate cb_getAvailableFrom;
		public virtual unsafe global::Java.Util.Date AvailableFrom {
			[global::Android.Runtime.Register ("getAvailableFrom", "()Ljava/util/Date;", "GetGetAvailableFromHandler")]
			get {
				// The key string joins the method name and its JNI signature. TransferLocalRef
				// lets the Date wrapper take over the returned local ref, so the reference has
				// exactly one owner.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getAvailableFrom.()Ljava/util/Date;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static IntPtr n_GetAvailableFrom (IntPtr jnienv, IntPtr native__this)
		{
			// native__this is borrowed from the Java caller, hence DoNotTransfer; the ! asserts
			// that a managed peer is found.
			global::Com.Symetec.Android.InAppInboxItem __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle turns the managed value back into a JNI local ref, which Java
			// receives as the method's return value.
			return JNIEnv.ToLocalJniHandle (__this.AvailableFrom);
		}

		static Delegate GetGetAvailableFromHandler ()
		{
			// Built on the first request only; later registration lookups get the same delegate.
			if (cb_getAvailableFrom == null)
				cb_getAvailableFrom = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAvailableFrom);
			return cb_getAvailableFrom;
		}

		static Delegate cb_getAvailableTo;
		public virtual unsafe global::Java.Util.Date AvailableTo {
			[global::Android.Runtime.Register ("getAvailableTo", "()Ljava/util/Date;", "GetGetAvailableToHandler")]
			get {
				// Same path as AvailableFrom with the getAvailableTo key. Nothing is cached, so
				// every read calls into Java again.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getAvailableTo.()Ljava/util/Date;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static IntPtr n_GetAvailableTo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppInboxItem __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AvailableTo);
		}

		static Delegate GetGetAvailableToHandler ()
		{
			if (cb_getAvailableTo == null)
				cb_getAvailableTo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAvailableTo);
			return cb_getAvailableTo;
		}

		static Delegate cb_getData;
		public virtual unsafe global::Org.Json.JSONObject Data {
			[global::Android.Runtime.Register ("getData", "()Lorg/json/JSONObject;", "GetGetDataHandler")]
			get {
				// Wraps the JSONObject reference that the Java getter returns; no JSON parsing
				// happens on the managed side.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getData.()Lorg/json/JSONObject;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static IntPtr n_GetData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppInboxItem __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Data);
		}

		static Delegate GetGetDataHandler ()
		{
			if (cb_getData == null)
				cb_getData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetData);
			return cb_getData;
		}

		static Delegate cb_getDismissedAt;
		public virtual unsafe global::Java.Util.Date DismissedAt {
			[global::Android.Runtime.Register ("getDismissedAt", "()Ljava/util/Date;", "GetGetDismissedAtHandler")]
			get {
				// Like the other getters, this one keeps no managed copy, so each read reflects
				// what the Java getter returns at that moment.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getDismissedAt.()Ljava/util/Date;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static IntPtr n_GetDismissedAt (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppInboxItem __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.DismissedAt);
		}

		static Delegate GetGetDismissedAtHandler ()
		{
			if (cb_getDismissedAt == null)
				cb_getDismissedAt = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDismissedAt);
			return cb_getDismissedAt;
		}

		static Delegate cb_getId;
		public virtual unsafe int Id {
			[global::Android.Runtime.Register ("getId", "()I", "GetGetIdHandler")]
			get {
				const string __id = "getId.()I";
				// Primitive result: the int comes straight back from JNI, with no handle to own or
				// free.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static int n_GetId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppInboxItem __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a primitive, so no JNI handle has to be created for Java.
			return __this.Id;
		}

		static Delegate GetGetIdHandler ()
		{
			if (cb_getId == null)
				cb_getId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetId);
			return cb_getId;
		}

		static Delegate cb_getImageUrl;
		public virtual unsafe global::Java.Net.URL ImageUrl {
			[global::Android.Runtime.Register ("getImageUrl", "()Ljava/net/URL;", "GetGetImageUrlHandler")]
			get {
				// Parameterless overload of getImageUrl. JNI tells it apart from GetImageUrl(int)
				// below by signature: ()Ljava/net/URL; here, (I)Ljava/net/URL; there.
				return global::Java.Lang.Object.GetObject<global::Java.Net.URL> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getImageUrl.()Ljava/net/URL;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static IntPtr n_GetImageUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppInboxItem __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ImageUrl);
		}

		static Delegate GetGetImageUrlHandler ()
		{
			if (cb_getImageUrl == null)
				cb_getImageUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetImageUrl);
			return cb_getImageUrl;
		}

		static Delegate cb_isRead;
		public virtual unsafe bool IsRead {
			[global::Android.Runtime.Register ("isRead", "()Z", "GetIsReadHandler")]
			get {
				const string __id = "isRead.()Z";
				// The JNI boolean type Z maps directly to bool.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static bool n_IsRead (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppInboxItem __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsRead;
		}

		static Delegate GetIsReadHandler ()
		{
			if (cb_isRead == null)
				cb_isRead = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsRead);
			return cb_isRead;
		}

		static Delegate cb_getSentAt;
		public virtual unsafe global::Java.Util.Date SentAt {
			[global::Android.Runtime.Register ("getSentAt", "()Ljava/util/Date;", "GetGetSentAtHandler")]
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSentAt.()Ljava/util/Date;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static IntPtr n_GetSentAt (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppInboxItem __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.SentAt);
		}

		static Delegate GetGetSentAtHandler ()
		{
			if (cb_getSentAt == null)
				cb_getSentAt = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSentAt);
			return cb_getSentAt;
		}

		static Delegate cb_getSubtitle;
		public virtual unsafe string? Subtitle {
			[global::Android.Runtime.Register ("getSubtitle", "()Ljava/lang/String;", "GetGetSubtitleHandler")]
			get {
				// GetString copies the Java string into a managed string and, with
				// TransferLocalRef, takes over the returned local ref.
				return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getSubtitle.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static IntPtr n_GetSubtitle (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppInboxItem __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString makes a fresh Java string local ref from the managed value, and Java
			// receives it as the result.
			return JNIEnv.NewString (__this.Subtitle);
		}

		static Delegate GetGetSubtitleHandler ()
		{
			if (cb_getSubtitle == null)
				cb_getSubtitle = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSubtitle);
			return cb_getSubtitle;
		}

		static Delegate cb_getTitle;
		public virtual unsafe string? Title {
			[global::Android.Runtime.Register ("getTitle", "()Ljava/lang/String;", "GetGetTitleHandler")]
			get {
				return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getTitle.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static IntPtr n_GetTitle (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppInboxItem __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Title);
		}

		static Delegate GetGetTitleHandler ()
		{
			if (cb_getTitle == null)
				cb_getTitle = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTitle);
			return cb_getTitle;
		}

		/// <summary>
		/// Kept separate from cb_getImageUrl because this overload has its own signature and its
		/// own callback.
		/// </summary>
		static Delegate cb_getImageUrl_I;
#pragma warning disable 0169
		[global::Android.Runtime.Register ("getImageUrl", "(I)Ljava/net/URL;", "GetGetImageUrl_IHandler")]
		public virtual unsafe global::Java.Net.URL? GetImageUrl (int width)
		{
			const string __id = "getImageUrl.(I)Ljava/net/URL;";
			// The single int argument is packed on the stack. For GetImageUrl(300), __args[0]
			// holds 300 and the call targets getImageUrl with signature (I).
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (width);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Java.Net.URL> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
#pragma warning restore 0169
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static IntPtr n_GetImageUrl_I (IntPtr jnienv, IntPtr native__this, int width)
		{
			global::Com.Symetec.Android.InAppInboxItem __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxItem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Passes Java's width through unchanged to the managed method, which a subclass may
			// override.
			return JNIEnv.ToLocalJniHandle (__this.GetImageUrl (width));
		}

		static Delegate GetGetImageUrl_IHandler ()
		{
			if (cb_getImageUrl_I == null)
				cb_getImageUrl_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_GetImageUrl_I);
			return cb_getImageUrl_I;
		}

	}
}
