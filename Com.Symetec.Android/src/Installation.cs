/*
 * Wraps a Java installation class. It offers a public constructor that creates a new Java instance
 * and a static Id method that passes an Android Context to Java and returns the string Java
 * yields.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Symetec.Android {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.symetec.android']/class[@name='Installation']"
	[global::Android.Runtime.Register ("com/symetec/android/Installation", DoNotGenerateAcw=true)]
	public class Installation : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/symetec/android/Installation", typeof (Installation));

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
		/// Wraps an existing Java object instead of creating one.
		/// </summary>
		protected Installation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.symetec.android']/class[@name='Installation']/constructor[@name='Installation' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1422", Justification = "Warning is emitted by architecture that this code is not run on.")]
		public unsafe Installation () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle here means a Java peer is already attached, so creating a second
			// one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance and FinishCreateInstance bracket the Java construction, using
			// the runtime type from GetType(). SetHandle sits between them so this wrapper owns
			// the new local ref before the finish step runs.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.symetec.android']/class[@name='Installation']/method[@name='id' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("id", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string Id (global::Android.Content.Context context)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a zero handle, which JNI passes to Java as null.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("id.(Landroid/content/Context;)Ljava/lang/String;", __args);
				// Takes over the returned local ref and copies out the string; the ! asserts a
				// non-null result to match the declared return type.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps the context wrapper reachable until the Java call returns, so garbage
				// collection cannot release its handle mid-call.
				GC.KeepAlive (context);
			}
		}

	}
}
