/*
 * Exposes a Java video-player library to .NET on Android through JNI peers. PlayerVideoView is a
 * FrameLayout whose constructor creates the Java view and whose methods forward each call by name
 * and JNI signature. Java-to-.NET callbacks go through IPlayerEventListener. When a managed class
 * implements it, Java calls land in the static n_ methods of IPlayerEventListenerInvoker. When a
 * Java object implements it, the invoker calls that object's methods through cached method IDs.
 * PlayerVideoView also offers four .NET events backed by one shared
 * IPlayerEventListenerImplementor, which raises the stored handlers with the view as sender.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Seltafen.Seltafenlibrary {
	/// <summary>Binding class for "com.seltafen.seltafenlibrary.BuildConfig", do not use directly</summary>
	[Register ("com/seltafen/seltafenlibrary/BuildConfig", DoNotGenerateAcw=true)]
	public sealed partial class BuildConfig : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
		[Register ("BUILD_TYPE")]
		public const string BuildType = (string) "release";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[Register ("DEBUG")]
		public const bool Debug = (bool) false;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='BuildConfig']/field[@name='LIBRARY_PACKAGE_NAME']"
		[Register ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = (string) "com.seltafen.seltafenlibrary";

		/// <summary>
		/// Member table keyed by the JNI class name; it resolves the Java class on demand and
		/// caches the constructor lookup used by the public constructor below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/seltafen/seltafenlibrary/BuildConfig", typeof (BuildConfig));

		/// <summary>
		/// Raw JNI handle of the Java class, read through _members; ThresholdClass returns the same
		/// handle.
		/// </summary>
		internal static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// The base object compares its runtime type with ThresholdType to choose between calls
		/// through the object and calls bound to ThresholdClass.
		/// </summary>
		protected override nint ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Wraps an existing Java reference; transfer states whether this peer takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means the peer is being activated for a Java object that
			// already exists, so returning early avoids creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference o;
			// The "()V" signature selects the Java no-argument constructor; null means no
			// arguments are marshalled.
			o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// TransferLocalRef lets the peer take the local reference as its own; the handle must
			// be set before FinishCreateInstance, which receives this peer.
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}

	[global::Android.Runtime.Register ("com/seltafen/seltafenlibrary/IPlayerEventListener", DoNotGenerateAcw=true)]
	internal partial class IPlayerEventListenerInvoker : global::Java.Lang.Object, global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener {

		/// <summary>
		/// Keyed by the interface name, so java_class_ref is the interface class, which Validate
		/// uses for its instance check.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/seltafen/seltafenlibrary/IPlayerEventListener", typeof (IPlayerEventListenerInvoker));

		static nint java_class_ref => _members.JniPeerType.PeerReference.Handle;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// Unlike the classes above, the threshold is the concrete class of the wrapped object
		/// (class_ref), not the interface.
		/// </summary>
		protected override nint ThresholdClass => class_ref;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Global reference to the wrapped object's runtime class, created in the constructor and
		/// released in Dispose; every method ID below is looked up against it.
		/// </summary>
		nint class_ref;

		/// <summary>
		/// Returns the existing managed peer for the handle, or makes one, typed as the interface;
		/// new hides the untyped base GetObject.
		/// </summary>
		public static new global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor argument, so an object whose class does not implement
		/// the interface throws InvalidCastException before any peer is set up; the message names
		/// the object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.seltafen.seltafenlibrary.IPlayerEventListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the class reference at most once: zeroing it means a second Dispose skips the
		/// delete, and the base call then releases the instance handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IPlayerEventListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that dies with the current JNI frame, so it
			// is promoted to a global reference and the local one is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (base.Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate cache shared by all instances and created on first request; warning 0169 is
		/// silenced because these members are reached only by name, through the Register strings on
		/// IPlayerEventListener.
		/// </summary>
		static Delegate? cb_enterFullScreen;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of IPlayerEventListener.EnterFullScreen; the runtime
		/// calls it when it binds the Java native method for a managed implementation and uses the
		/// returned delegate as the JNI entry point.
		/// </summary>
		static Delegate GetEnterFullScreenHandler ()
		{
			if (cb_enterFullScreen is null)
				cb_enterFullScreen = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_EnterFullScreen);
			return cb_enterFullScreen;
		}

		/// <summary>
		/// Entry point from Java: native__this is resolved to its managed peer with DoNotTransfer
		/// because the reference still belongs to JNI, and the call is then dispatched through the
		/// interface.
		/// </summary>
		static void n_EnterFullScreen (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.EnterFullScreen ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache; zero means not looked up yet, so the JNI lookup on class_ref happens
		/// only on the first call for each invoker.
		/// </summary>
		IntPtr id_enterFullScreen;
		public void EnterFullScreen ()
		{
			if (id_enterFullScreen == IntPtr.Zero)
				id_enterFullScreen = JNIEnv.GetMethodID (class_ref, "enterFullScreen", "()V");
			// Calls the Java method on the wrapped object, not on any managed implementation.
			JNIEnv.CallVoidMethod  (Handle, id_enterFullScreen);
		}

		/// <summary>
		/// Same pattern as enterFullScreen: a lazily cached delegate for the Java-to-.NET path,
		/// plus a cached method ID for the .NET-to-Java path.
		/// </summary>
		static Delegate? cb_exitFullScreen;
#pragma warning disable 0169
		static Delegate GetExitFullScreenHandler ()
		{
			if (cb_exitFullScreen is null)
				cb_exitFullScreen = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ExitFullScreen);
			return cb_exitFullScreen;
		}

		static void n_ExitFullScreen (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ExitFullScreen ();
		}
#pragma warning restore 0169

		IntPtr id_exitFullScreen;
		public void ExitFullScreen ()
		{
			if (id_exitFullScreen == IntPtr.Zero)
				id_exitFullScreen = JNIEnv.GetMethodID (class_ref, "exitFullScreen", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_exitFullScreen);
		}

		/// <summary>
		/// Delegate cache for playerError, whose JNI shape adds one object argument to the
		/// environment and this pointers.
		/// </summary>
		static Delegate? cb_playerError_Ljava_lang_Exception_;
#pragma warning disable 0169
		static Delegate GetPlayerError_Ljava_lang_Exception_Handler ()
		{
			if (cb_playerError_Ljava_lang_Exception_ is null)
				cb_playerError_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PlayerError_Ljava_lang_Exception_);
			return cb_playerError_Ljava_lang_Exception_;
		}

		/// <summary>
		/// The exception reference is resolved to its managed peer with DoNotTransfer; if Java
		/// passes null, GetObject yields null and that null is handed on to PlayerError.
		/// </summary>
		static void n_PlayerError_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_exception)
		{
			global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Exception? exception = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_exception, JniHandleOwnership.DoNotTransfer);
			__this.PlayerError (exception!);
		}
#pragma warning restore 0169

		IntPtr id_playerError_Ljava_lang_Exception_;
		public unsafe void PlayerError (global::Java.Lang.Exception? exception)
		{
			if (id_playerError_Ljava_lang_Exception_ == IntPtr.Zero)
				id_playerError_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "playerError", "(Ljava/lang/Exception;)V");
			// One JNI argument slot on the stack, valid only for the duration of this call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (exception);
			JNIEnv.CallVoidMethod  (Handle, id_playerError_Ljava_lang_Exception_, __args);
		}

		/// <summary>
		/// Delegate cache for playerLifeCycleEvent; its single argument is a Java string rather
		/// than an object peer.
		/// </summary>
		static Delegate? cb_playerLifeCycleEvent_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPlayerLifeCycleEvent_Ljava_lang_String_Handler ()
		{
			if (cb_playerLifeCycleEvent_Ljava_lang_String_ is null)
				cb_playerLifeCycleEvent_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PlayerLifeCycleEvent_Ljava_lang_String_);
			return cb_playerLifeCycleEvent_Ljava_lang_String_;
		}

		static void n_PlayerLifeCycleEvent_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_lifeCycleEvent)
		{
			global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java string into a .NET string; DoNotTransfer leaves the JNI reference
			// with the caller, so nothing is freed here.
			string? lifeCycleEvent = JNIEnv.GetString (native_lifeCycleEvent, JniHandleOwnership.DoNotTransfer);
			__this.PlayerLifeCycleEvent (lifeCycleEvent!);
		}
#pragma warning restore 0169

		IntPtr id_playerLifeCycleEvent_Ljava_lang_String_;
		public unsafe void PlayerLifeCycleEvent (string? lifeCycleEvent)
		{
			if (id_playerLifeCycleEvent_Ljava_lang_String_ == IntPtr.Zero)
				id_playerLifeCycleEvent_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "playerLifeCycleEvent", "(Ljava/lang/String;)V");
			// NewString makes a local reference that this method owns and deletes after the call,
			// so repeated calls do not pile up local references in the current frame.
			IntPtr native_lifeCycleEvent = JNIEnv.NewString (lifeCycleEvent);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_lifeCycleEvent);
			JNIEnv.CallVoidMethod  (Handle, id_playerLifeCycleEvent_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_lifeCycleEvent);
		}

	}

	/// <summary>
	/// Carries the Java exception from a playerError callback unchanged, so Exception can be null.
	/// </summary>
	public class PlayerErrorEventArgs : EventArgs {

		public PlayerErrorEventArgs (global::Java.Lang.Exception? exception)
		{
			this.exception = exception;
		}

		global::Java.Lang.Exception? exception;
		public global::Java.Lang.Exception? Exception {
			get { return exception; }
		}
	}

	/// <summary>
	/// Carries the string from a playerLifeCycleEvent callback unchanged, so LifeCycleEvent can be
	/// null.
	/// </summary>
	public class PlayerLifeCycleEventEventArgs : EventArgs {

		public PlayerLifeCycleEventEventArgs (string? lifeCycleEvent)
		{
			this.lifeCycleEvent = lifeCycleEvent;
		}

		string? lifeCycleEvent;
		public string? LifeCycleEvent {
			get { return lifeCycleEvent; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/seltafen/seltafenlibrary/IPlayerEventListenerImplementor")]
	internal sealed partial class IPlayerEventListenerImplementor : global::Java.Lang.Object, global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener {
		/// <summary>
		/// Passed as sender to every handler; PlayerVideoView supplies itself when it creates this
		/// object.
		/// </summary>
		object sender;

		/// <summary>
		/// One handler field per callback; public so the PlayerVideoView event accessors can add
		/// and remove delegates, and null while an event has no subscribers.
		/// </summary>
		public EventHandler? EnterFullScreenHandler;
		public EventHandler? ExitFullScreenHandler;
		public EventHandler<PlayerErrorEventArgs>? PlayerErrorHandler;
		public EventHandler<PlayerLifeCycleEventEventArgs>? PlayerLifeCycleEventHandler;

		/// <summary>
		/// Creates an instance of the Java class registered for this type through its no-argument
		/// constructor, takes over the local reference, and finishes construction before the sender
		/// is stored.
		/// </summary>
		public IPlayerEventListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/seltafen/seltafenlibrary/IPlayerEventListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef) {
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void EnterFullScreen ()
		{
			// Copying the field first means a handler removed between the null check and the call
			// cannot cause a call on null.
			var __h = EnterFullScreenHandler;
			if (__h != null)
				__h (this.sender, new EventArgs ());
		}
		public void ExitFullScreen ()
		{
			var __h = ExitFullScreenHandler;
			if (__h != null)
				__h (this.sender, new EventArgs ());
		}
		/// <summary>
		/// Wraps the exception, which may be null, in PlayerErrorEventArgs; no handler means the
		/// callback is silently dropped.
		/// </summary>
		public void PlayerError (global::Java.Lang.Exception? exception)
		{
			var __h = PlayerErrorHandler;
			if (__h != null)
				__h (this.sender, new PlayerErrorEventArgs (exception));
		}
		public void PlayerLifeCycleEvent (string? lifeCycleEvent)
		{
			var __h = PlayerLifeCycleEventHandler;
			if (__h != null)
				__h (this.sender, new PlayerLifeCycleEventEventArgs (lifeCycleEvent));
		}

		/// <summary>
		/// True only when all four handler fields are null. With EnterFullScreen and PlayerError
		/// subscribed, removing EnterFullScreen leaves PlayerErrorHandler set, so this returns
		/// false and the Java listener stays attached.
		/// </summary>
		internal static bool __IsEmpty (IPlayerEventListenerImplementor value)
		{
			return value.EnterFullScreenHandler == null && value.ExitFullScreenHandler == null && value.PlayerErrorHandler == null && value.PlayerLifeCycleEventHandler == null;
		}
	}

	/// <summary>Binding class for "com.seltafen.seltafenlibrary.PlayerEvent", do not use directly</summary>
	[Register ("com/seltafen/seltafenlibrary/PlayerEvent", DoNotGenerateAcw=true)]
	public sealed partial class PlayerEvent : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerEvent']/field[@name='BUFFERING_COMPLETED']"
		[Register ("BUFFERING_COMPLETED")]
		public const string BufferingCompleted = (string) "bufferingCompleted";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerEvent']/field[@name='BUFFERING_STARTED']"
		[Register ("BUFFERING_STARTED")]
		public const string BufferingStarted = (string) "bufferingStarted";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerEvent']/field[@name='COMPLETED']"
		[Register ("COMPLETED")]
		public const string Completed = (string) "completed";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerEvent']/field[@name='ERROR']"
		[Register ("ERROR")]
		public const string Error = (string) "error";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerEvent']/field[@name='PAUSE']"
		[Register ("PAUSE")]
		public const string Pause = (string) "pause";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerEvent']/field[@name='PLAY']"
		[Register ("PLAY")]
		public const string Play = (string) "play";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerEvent']/field[@name='READY_TO_PLAY']"
		[Register ("READY_TO_PLAY")]
		public const string ReadyToPlay = (string) "readyToPlay";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerEvent']/field[@name='SEEKBAR_DRAGGING_STOP']"
		[Register ("SEEKBAR_DRAGGING_STOP")]
		public const string SeekbarDraggingStop = (string) "seekbarDraggingStop";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerEvent']/field[@name='STOP']"
		[Register ("STOP")]
		public const string Stop = (string) "stop";

		/// <summary>
		/// Only the no-argument constructor below uses this member table; the string constants need
		/// no JNI access.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/seltafen/seltafenlibrary/PlayerEvent", typeof (PlayerEvent));

		internal static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override nint ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		internal PlayerEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe PlayerEvent () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as in BuildConfig: a peer activated for an existing Java object
			// must not create another.
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference o;
			o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}

	[global::Android.Runtime.Register ("com/seltafen/seltafenlibrary/PlayerVideoView", DoNotGenerateAcw=true)]
	public sealed partial class PlayerVideoView : global::Android.Widget.FrameLayout {

		/// <summary>
		/// Every forwarded method below looks up its Java method in this table by the
		/// "name.signature" key in its __id.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/seltafen/seltafenlibrary/PlayerVideoView", typeof (PlayerVideoView));

		/// <summary>
		/// new hides the class_ref inherited from the FrameLayout binding, so code in this class
		/// sees the player view's Java class.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override nint ThresholdClass => class_ref;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		internal PlayerVideoView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerVideoView']/constructor[@name='PlayerVideoView' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register (".ctor", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe PlayerVideoView (global::Android.Content.Context? context, string? accountId, string? policyKey) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI constructor signature: a Context and two Strings, returning void.
			const string __id = "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V";
			if (Handle != IntPtr.Zero)
				return;

			// Both strings become Java local references before the try, so the finally frees them
			// whether construction succeeds or throws.
			IntPtr native_accountId = JNIEnv.NewString (accountId);
			IntPtr native_policyKey = JNIEnv.NewString (policyKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context);
				__args [1] = new JniArgumentValue (native_accountId);
				__args [2] = new JniArgumentValue (native_policyKey);
				// All three arguments go to the Java constructor; passing the runtime type lets
				// the member table choose how to create the instance.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_accountId);
				JNIEnv.DeleteLocalRef (native_policyKey);
				// Keeps the managed context reachable until the JNI calls finish, so the handle
				// copied into __args stays valid.
				GC.KeepAlive (context);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerVideoView']/method[@name='releasePlayer' and count(parameter)=0]"
		[Register ("releasePlayer", "()V", "")]
		public unsafe void ReleasePlayer ()
		{
			// Takes no arguments, so the finally block has nothing to release.
			const string __id = "releasePlayer.()V";
			try {
				// Calls through the Java object by name and signature; with a sealed class there
				// is no managed override to route to.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerVideoView']/method[@name='setHlsSource' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setHlsSource", "(Ljava/lang/String;)V", "")]
		public unsafe void SetHlsSource (string? hlsVideoSource)
		{
			const string __id = "setHlsSource.(Ljava/lang/String;)V";
			// The source string becomes a local reference that lives only across the call and is
			// deleted in the finally.
			IntPtr native_hlsVideoSource = JNIEnv.NewString (hlsVideoSource);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_hlsVideoSource);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_hlsVideoSource);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerVideoView']/method[@name='setMediaController' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setMediaController", "(II)V", "")]
		public unsafe void SetMediaController (int mediaControllerResId, int dialogFullscreenStyle)
		{
			// Both ints pass by value as JNI ints, so nothing needs freeing; their meaning is up
			// to the Java method.
			const string __id = "setMediaController.(II)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (mediaControllerResId);
				__args [1] = new JniArgumentValue (dialogFullscreenStyle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerVideoView']/method[@name='setOnPlayerEventListener' and count(parameter)=1 and parameter[1][@type='com.seltafen.seltafenlibrary.IPlayerEventListener']]"
		[Register ("setOnPlayerEventListener", "(Lcom/seltafen/seltafenlibrary/IPlayerEventListener;)V", "")]
		public unsafe void SetOnPlayerEventListener (global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener? listener)
		{
			const string __id = "setOnPlayerEventListener.(Lcom/seltafen/seltafenlibrary/IPlayerEventListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// null sends a zero handle to Java. A non-null listener must derive from
				// Java.Lang.Object, otherwise this cast throws InvalidCastException before any JNI
				// call.
				__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener peer alive until Java has received its handle.
				GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/class[@name='PlayerVideoView']/method[@name='setVideoSource' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setVideoSource", "(Ljava/lang/String;)V", "")]
		public unsafe void SetVideoSource (string? videoId)
		{
			const string __id = "setVideoSource.(Ljava/lang/String;)V";
			IntPtr native_videoId = JNIEnv.NewString (videoId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_videoId);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_videoId);
			}
		}

		/// <summary>
		/// Weak reference to the single implementor shared by all four events; holding it weakly
		/// keeps this field alone from holding it alive, and EventHelper reuses it while it still
		/// exists.
		/// </summary>
		WeakReference? weak_implementor_SetOnPlayerEventListener;

		/// <summary>
		/// Factory given to EventHelper; the new implementor raises its events with this view as
		/// sender.
		/// </summary>
		IPlayerEventListenerImplementor __CreateIPlayerEventListenerImplementor ()
		{
			return new IPlayerEventListenerImplementor (this);
		}

		/// <summary>
		/// On add, EventHelper fetches the shared implementor or creates one and passes it to
		/// SetOnPlayerEventListener, then runs the lambda that appends the handler; so one Java
		/// listener serves all four events.
		/// </summary>
		public event EventHandler EnterFullScreen {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener, global::Com.Seltafen.Seltafenlibrary.IPlayerEventListenerImplementor>(
						ref weak_implementor_SetOnPlayerEventListener,
						__CreateIPlayerEventListenerImplementor,
						SetOnPlayerEventListener,
						__h => __h.EnterFullScreenHandler += value);
			}
			// On remove, EventHelper detaches the handler and, once __IsEmpty reports no handlers
			// on any event, runs the lambda that sets the Java listener to null.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener, global::Com.Seltafen.Seltafenlibrary.IPlayerEventListenerImplementor>(
						ref weak_implementor_SetOnPlayerEventListener,
						global::Com.Seltafen.Seltafenlibrary.IPlayerEventListenerImplementor.__IsEmpty,
						__v => SetOnPlayerEventListener (null),
						__h => __h.EnterFullScreenHandler -= value);
			}
		}

		/// <summary>
		/// Shares the implementor and Java listener with the other three events; only the handler
		/// field differs.
		/// </summary>
		public event EventHandler ExitFullScreen {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener, global::Com.Seltafen.Seltafenlibrary.IPlayerEventListenerImplementor>(
						ref weak_implementor_SetOnPlayerEventListener,
						__CreateIPlayerEventListenerImplementor,
						SetOnPlayerEventListener,
						__h => __h.ExitFullScreenHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener, global::Com.Seltafen.Seltafenlibrary.IPlayerEventListenerImplementor>(
						ref weak_implementor_SetOnPlayerEventListener,
						global::Com.Seltafen.Seltafenlibrary.IPlayerEventListenerImplementor.__IsEmpty,
						__v => SetOnPlayerEventListener (null),
						__h => __h.ExitFullScreenHandler -= value);
			}
		}

		/// <summary>
		/// Handlers receive PlayerErrorEventArgs, whose Exception may be null when Java reports no
		/// exception object.
		/// </summary>
		public event EventHandler<global::Com.Seltafen.Seltafenlibrary.PlayerErrorEventArgs> PlayerError {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener, global::Com.Seltafen.Seltafenlibrary.IPlayerEventListenerImplementor>(
						ref weak_implementor_SetOnPlayerEventListener,
						__CreateIPlayerEventListenerImplementor,
						SetOnPlayerEventListener,
						__h => __h.PlayerErrorHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener, global::Com.Seltafen.Seltafenlibrary.IPlayerEventListenerImplementor>(
						ref weak_implementor_SetOnPlayerEventListener,
						global::Com.Seltafen.Seltafenlibrary.IPlayerEventListenerImplementor.__IsEmpty,
						__v => SetOnPlayerEventListener (null),
						__h => __h.PlayerErrorHandler -= value);
			}
		}

		/// <summary>
		/// Handlers receive the lifecycle string exactly as the Java side passed it, wrapped in
		/// PlayerLifeCycleEventEventArgs.
		/// </summary>
		public event EventHandler<global::Com.Seltafen.Seltafenlibrary.PlayerLifeCycleEventEventArgs> PlayerLifeCycleEvent {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener, global::Com.Seltafen.Seltafenlibrary.IPlayerEventListenerImplementor>(
						ref weak_implementor_SetOnPlayerEventListener,
						__CreateIPlayerEventListenerImplementor,
						SetOnPlayerEventListener,
						__h => __h.PlayerLifeCycleEventHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Seltafen.Seltafenlibrary.IPlayerEventListener, global::Com.Seltafen.Seltafenlibrary.IPlayerEventListenerImplementor>(
						ref weak_implementor_SetOnPlayerEventListener,
						global::Com.Seltafen.Seltafenlibrary.IPlayerEventListenerImplementor.__IsEmpty,
						__v => SetOnPlayerEventListener (null),
						__h => __h.PlayerLifeCycleEventHandler -= value);
			}
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/interface[@name='IPlayerEventListener']"
	[global::Android.Runtime.Register ("com/seltafen/seltafenlibrary/IPlayerEventListener", "", "Com.Seltafen.Seltafenlibrary.IPlayerEventListenerInvoker")]
	public partial interface IPlayerEventListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/interface[@name='IPlayerEventListener']/method[@name='enterFullScreen' and count(parameter)=0]"
		[Register ("enterFullScreen", "()V", "GetEnterFullScreenHandler:Com.Seltafen.Seltafenlibrary.IPlayerEventListenerInvoker, SeltafenPlayer")]
		void EnterFullScreen ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/interface[@name='IPlayerEventListener']/method[@name='exitFullScreen' and count(parameter)=0]"
		[Register ("exitFullScreen", "()V", "GetExitFullScreenHandler:Com.Seltafen.Seltafenlibrary.IPlayerEventListenerInvoker, SeltafenPlayer")]
		void ExitFullScreen ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/interface[@name='IPlayerEventListener']/method[@name='playerError' and count(parameter)=1 and parameter[1][@type='java.lang.Exception']]"
		[Register ("playerError", "(Ljava/lang/Exception;)V", "GetPlayerError_Ljava_lang_Exception_Handler:Com.Seltafen.Seltafenlibrary.IPlayerEventListenerInvoker, SeltafenPlayer")]
		void PlayerError (global::Java.Lang.Exception? exception);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.seltafen.seltafenlibrary']/interface[@name='IPlayerEventListener']/method[@name='playerLifeCycleEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("playerLifeCycleEvent", "(Ljava/lang/String;)V", "GetPlayerLifeCycleEvent_Ljava_lang_String_Handler:Com.Seltafen.Seltafenlibrary.IPlayerEventListenerInvoker, SeltafenPlayer")]
		void PlayerLifeCycleEvent (string? lifeCycleEvent);

	}

}
