/*
 * Wraps a Java inbox summary object so C# can read its two counts. TotalCount and UnreadCount each
 * call their Java getter through the shared JniPeerMembers table and return the int directly. The
 * paired n_ callbacks and cached delegates let a Java call reach an overriding managed property
 * instead.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Symetec.Android {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.symetec.android']/class[@name='InAppInboxSummary']"
	[global::Android.Runtime.Register ("com/symetec/android/InAppInboxSummary", DoNotGenerateAcw=true)]
	public class InAppInboxSummary : global::Java.Lang.Object {
		/// <summary>
		/// Shared JNI metadata for the Java class, used by both count getters.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/symetec/android/InAppInboxSummary", typeof (InAppInboxSummary));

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
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor; it wraps an existing Java object, and transfer decides who owns
		/// the reference.
		/// </summary>
		protected InAppInboxSummary (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_getTotalCount;
		public virtual unsafe int TotalCount {
			[global::Android.Runtime.Register ("getTotalCount", "()I", "GetGetTotalCountHandler")]
			get {
				const string __id = "getTotalCount.()I";
				// The key names the Java method and its signature. The method returns a Java int,
				// so there is no handle to manage.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static int n_GetTotalCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppInboxSummary __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxSummary> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the managed property, so an override in a subclass answers Java's call.
			return __this.TotalCount;
		}

		static Delegate GetGetTotalCountHandler ()
		{
			// Built once and cached in cb_getTotalCount for every later lookup.
			if (cb_getTotalCount == null)
				cb_getTotalCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTotalCount);
			return cb_getTotalCount;
		}

		static Delegate cb_getUnreadCount;
		public virtual unsafe int UnreadCount {
			[global::Android.Runtime.Register ("getUnreadCount", "()I", "GetGetUnreadCountHandler")]
			get {
				const string __id = "getUnreadCount.()I";
				// Same call path as TotalCount, using the getUnreadCount key.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		static int n_GetUnreadCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Symetec.Android.InAppInboxSummary __this = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.InAppInboxSummary> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.UnreadCount;
		}

		static Delegate GetGetUnreadCountHandler ()
		{
			if (cb_getUnreadCount == null)
				cb_getUnreadCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetUnreadCount);
			return cb_getUnreadCount;
		}

	}
}
