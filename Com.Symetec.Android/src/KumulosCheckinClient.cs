/*
 * Wraps a Java client whose static methods check a KumulosCheckin in or out, check out a single
 * contact and fetch open checkins. Each method packs an Android Context, the checkin or contact,
 * and a Kumulos.ResultCallback into a stack-allocated JNI argument array. It then invokes the
 * static Java method through the class's _members table and returns nothing, so any result can
 * reach the caller only through the callback. A null argument is passed to Java as a null
 * reference, and every argument is kept alive until the call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Symetec.Android {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckinClient']"
	[global::Android.Runtime.Register ("com/kumulos/android/KumulosCheckinClient", DoNotGenerateAcw=true)]
	public class KumulosCheckinClient : global::Java.Lang.Object {

		/// <summary>
		/// JNI class reference for the client class, resolved through _members; it hides the
		/// inherited member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base runtime the client's own member table.
		/// </summary>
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
		/// Runtime wrapping constructor. It is protected because the class is not sealed, so
		/// managed subclasses can wrap existing Java objects.
		/// </summary>
		protected KumulosCheckinClient (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckinClient']/constructor[@name='KumulosCheckinClient' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe KumulosCheckinClient () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Creation is skipped when the handle is already set, which happens when this peer is
			// being attached to an existing Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Allocates the Java object for GetType(), binds it with SetHandle, then runs the
				// no-argument constructor. The finally is empty because there are no temporary
				// references to free.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckinClient']/method[@name='checkIn' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.kumulos.android.KumulosCheckin'] and parameter[3][@type='com.kumulos.android.Kumulos.ResultCallback']]"
		[global::Android.Runtime.Register ("checkIn", "(Landroid/content/Context;Lcom/kumulos/android/KumulosCheckin;Lcom/kumulos/android/Kumulos$ResultCallback;)V", "")]
		public static unsafe void CheckIn (global::Android.Content.Context context, global::Com.Symetec.Android.KumulosCheckin checkin, global::Com.Symetec.Android.Kumulos.ResultCallback resultCallback)
		{
			// Passes the checkin to Java's checkIn. Because the method returns void, success or
			// failure can be reported only through resultCallback.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((checkin == null) ? IntPtr.Zero : ((global::Java.Lang.Object) checkin).Handle);
				__args [2] = new JniArgumentValue ((resultCallback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) resultCallback).Handle);
				_members.StaticMethods.InvokeVoidMethod ("checkIn.(Landroid/content/Context;Lcom/kumulos/android/KumulosCheckin;Lcom/kumulos/android/Kumulos$ResultCallback;)V", __args);
			} finally {
				// Each argument stays reachable until the JNI call returns, so none of the handles
				// placed in __args are released while Java is using them.
				GC.KeepAlive (context);
				GC.KeepAlive (checkin);
				GC.KeepAlive (resultCallback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckinClient']/method[@name='checkOut' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.kumulos.android.KumulosCheckin'] and parameter[3][@type='com.kumulos.android.Kumulos.ResultCallback']]"
		[global::Android.Runtime.Register ("checkOut", "(Landroid/content/Context;Lcom/kumulos/android/KumulosCheckin;Lcom/kumulos/android/Kumulos$ResultCallback;)V", "")]
		public static unsafe void CheckOut (global::Android.Content.Context context, global::Com.Symetec.Android.KumulosCheckin checkin, global::Com.Symetec.Android.Kumulos.ResultCallback callback)
		{
			// Same argument handling as CheckIn, calling checkOut; here the callback parameter is
			// named callback.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((checkin == null) ? IntPtr.Zero : ((global::Java.Lang.Object) checkin).Handle);
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod ("checkOut.(Landroid/content/Context;Lcom/kumulos/android/KumulosCheckin;Lcom/kumulos/android/Kumulos$ResultCallback;)V", __args);
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (checkin);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckinClient']/method[@name='checkOutContact' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.kumulos.android.KumulosCheckin.Contact'] and parameter[3][@type='com.kumulos.android.Kumulos.ResultCallback']]"
		[global::Android.Runtime.Register ("checkOutContact", "(Landroid/content/Context;Lcom/kumulos/android/KumulosCheckin$Contact;Lcom/kumulos/android/Kumulos$ResultCallback;)V", "")]
		public static unsafe void CheckOutContact (global::Android.Content.Context context, global::Com.Symetec.Android.KumulosCheckin.Contact contact, global::Com.Symetec.Android.Kumulos.ResultCallback callback)
		{
			// Checks out one contact rather than a whole checkin; the second argument is the
			// contact's Java handle.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((contact == null) ? IntPtr.Zero : ((global::Java.Lang.Object) contact).Handle);
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.StaticMethods.InvokeVoidMethod ("checkOutContact.(Landroid/content/Context;Lcom/kumulos/android/KumulosCheckin$Contact;Lcom/kumulos/android/Kumulos$ResultCallback;)V", __args);
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (contact);
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckinClient']/method[@name='getOpenCheckins' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.kumulos.android.Kumulos.ResultCallback']]"
		[global::Android.Runtime.Register ("getOpenCheckins", "(Landroid/content/Context;Lcom/kumulos/android/Kumulos$ResultCallback;)V", "")]
		public static unsafe void GetOpenCheckins (global::Android.Content.Context context, global::Com.Symetec.Android.Kumulos.ResultCallback resultCallback)
		{
			// Takes only a context and a callback, so the open checkins themselves can reach the
			// caller only through resultCallback.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((resultCallback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) resultCallback).Handle);
				_members.StaticMethods.InvokeVoidMethod ("getOpenCheckins.(Landroid/content/Context;Lcom/kumulos/android/Kumulos$ResultCallback;)V", __args);
			} finally {
				GC.KeepAlive (context);
				GC.KeepAlive (resultCallback);
			}
		}

		/// <summary>
		/// Member table for the client class; all the static calls above and the constructor
		/// resolve through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/kumulos/android/KumulosCheckinClient", typeof (KumulosCheckinClient));
	}
}
#pragma warning restore 1591
