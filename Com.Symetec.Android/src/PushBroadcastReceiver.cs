/*
 * Exposes a Java broadcast receiver class to .NET so managed code can create it, subclass it, and
 * call or override its push-handling hooks. Each overridable hook comes as three members: a
 * virtual method that calls the Java implementation through JNI, a static n_ callback that Java
 * invokes and which rebuilds managed wrappers before dispatching to that virtual method, and a
 * connector that builds and caches the callback delegate. Static string properties read and write
 * Java static fields by name and signature. Every lookup of a class, field or method goes through
 * the shared _members table. OnReceive is sealed and has no callback, so managed subclasses can
 * only customise behaviour through the virtual hooks.
 */
using System;
using Android.Content;
using Com.Symetec.Android;
using Java.Interop;
using Java.Lang;

namespace Com.Symetec.Android
{
    /// <summary>
    /// Maps this type to the named Java class. DoNotGenerateAcw means no Java wrapper class is
    /// emitted for this type itself, because the Java class already exists; managed subclasses of
    /// it still get their own.
    /// </summary>
    [global::Android.Runtime.Register("com/symetec/android/PushBroadcastReceiver", DoNotGenerateAcw = true)]
    public class PushBroadcastReceiver : global::Android.Content.BroadcastReceiver
    {
        /// <summary>
        /// Caches the Java class reference and the field and method IDs, resolved from the
        /// "name.signature" strings used below. Passing the managed type lets it tell calls on this
        /// exact class apart from calls on managed subclasses.
        /// </summary>
        static readonly JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/symetec/android/PushBroadcastReceiver", typeof(PushBroadcastReceiver));

        /// <summary>
        /// A C# const is copied into every caller at build time, so a change to the Java constant
        /// is not seen here until this value is edited and callers are rebuilt.
        /// </summary>
        [global::Android.Runtime.Register("SYMETEC_NOTIFICATION_TAG")]
        protected const string SymetecNotificationTag = "symetec";

        /// <summary>
        /// One cached callback delegate per overridable hook. Each starts null and is filled by its
        /// connector the first time the runtime asks for it. After that, the static field keeps the
        /// delegate reachable for as long as Java can call it.
        /// </summary>
        static Delegate cb_getNotificationBuilder_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        static Delegate cb_getPushOpenActivityIntent_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        static Delegate cb_maybeTriggerInAppSync_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        static Delegate cb_onBackgroundPush_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        static Delegate cb_onPushDismissed_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        static Delegate cb_onPushOpened_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        static Delegate cb_onPushReceived_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        static Delegate cb_pushTrackDelivered_Landroid_content_Context_Lcom_symetec_android_PushMessage_;

        /// <summary>
        /// Reads and writes the Java static field on every access, with no managed copy, so a
        /// change made from Java is seen on the next read.
        /// </summary>
        [global::Android.Runtime.Register("ACTION_BUTTON_CLICKED")]
        public static string ActionButtonClicked
        {
            get
            {
                // Field name plus JNI type signature. The lookup fails at run time if the Java
                // field is renamed or its type changes.
                const string __id = "ACTION_BUTTON_CLICKED.Ljava/lang/String;";
                var __v = _members.StaticFields.GetObjectValue(__id);
                // TransferLocalRef lets GetString take ownership of the local reference and delete
                // it after copying the characters into a .NET string. A null Java field reads as
                // null.
                return global::Android.Runtime.JNIEnv.GetString(__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                const string __id = "ACTION_BUTTON_CLICKED.Ljava/lang/String;";
                // NewString creates a JNI local reference that this setter owns and must free.
                IntPtr native_value = global::Android.Runtime.JNIEnv.NewString(value);
                try
                {
                    // The Invalid reference type marks the wrapper as not owning the handle, so
                    // SetValue does not release it. The finally block frees it instead.
                    _members.StaticFields.SetValue(__id, new JniObjectReference(native_value, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    // Runs even if SetValue throws. Without it, repeated sets inside one long
                    // native frame would keep filling the local-reference table.
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Uses the same read/write pattern as ActionButtonClicked, against the
        /// ACTION_PUSH_DISMISSED static field.
        /// </summary>
        [global::Android.Runtime.Register("ACTION_PUSH_DISMISSED")]
        public static string ActionPushDismissed
        {
            get
            {
                const string __id = "ACTION_PUSH_DISMISSED.Ljava/lang/String;";
                var __v = _members.StaticFields.GetObjectValue(__id);
                return global::Android.Runtime.JNIEnv.GetString(__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                const string __id = "ACTION_PUSH_DISMISSED.Ljava/lang/String;";
                IntPtr native_value = global::Android.Runtime.JNIEnv.NewString(value);
                try
                {
                    _members.StaticFields.SetValue(__id, new JniObjectReference(native_value, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Uses the same read/write pattern, against the ACTION_PUSH_OPENED static field.
        /// </summary>
        [global::Android.Runtime.Register("ACTION_PUSH_OPENED")]
        public static string ActionPushOpened
        {
            get
            {
                const string __id = "ACTION_PUSH_OPENED.Ljava/lang/String;";
                var __v = _members.StaticFields.GetObjectValue(__id);
                return global::Android.Runtime.JNIEnv.GetString(__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                const string __id = "ACTION_PUSH_OPENED.Ljava/lang/String;";
                IntPtr native_value = global::Android.Runtime.JNIEnv.NewString(value);
                try
                {
                    _members.StaticFields.SetValue(__id, new JniObjectReference(native_value, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Uses the same read/write pattern, against the ACTION_PUSH_RECEIVED static field.
        /// </summary>
        [global::Android.Runtime.Register("ACTION_PUSH_RECEIVED")]
        public static string ActionPushReceived
        {
            get
            {
                const string __id = "ACTION_PUSH_RECEIVED.Ljava/lang/String;";
                var __v = _members.StaticFields.GetObjectValue(__id);
                return global::Android.Runtime.JNIEnv.GetString(__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                const string __id = "ACTION_PUSH_RECEIVED.Ljava/lang/String;";
                IntPtr native_value = global::Android.Runtime.JNIEnv.NewString(value);
                try
                {
                    _members.StaticFields.SetValue(__id, new JniObjectReference(native_value, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Exposes only a getter, so managed code can read this Java static but cannot assign it.
        /// </summary>
        [global::Android.Runtime.Register("TAG")]
        public static string Tag
        {
            get
            {
                const string __id = "TAG.Ljava/lang/String;";
                var __v = _members.StaticFields.GetObjectValue(__id);
                return global::Android.Runtime.JNIEnv.GetString(__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Raw JNI handle of the Java class, visible to other code in this assembly. The reference
        /// stays owned by _members, so callers must not delete it.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Returns the shared table so the base Java.Lang.Object machinery resolves members against
        /// this class.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Reports this Java class as the threshold for this binding level. Together with
        /// ThresholdType it tells the base machinery which Java class and managed type this wrapper
        /// corresponds to.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The managed type registered with _members, which is this class and not a subclass.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists. The transfer argument
        /// says whether the wrapper takes ownership of javaReference.
        /// </summary>
        protected PushBroadcastReceiver(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a new Java object for a wrapper built from managed code. The base call starts
        /// with no handle, and the body attaches one.
        /// </summary>
        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe PushBroadcastReceiver() : base(IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";

            // A handle is already set when the runtime is activating a wrapper for a Java object
            // that was constructed first. Creating a second Java object here would leave that one
            // without a peer.
            if (Handle != IntPtr.Zero)
                return;

            // Passing GetType() makes the Java object an instance of the Java class registered for
            // the runtime subclass. That lets Java-side calls to the hooks dispatch back into that
            // subclass's overrides.
            var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), null);
            // TransferLocalRef makes the wrapper take over the new local reference and keep its
            // own reference in its place.
            SetHandle(__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            // Must come after SetHandle, because completing creation works on this wrapper with
            // its handle already attached.
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }

        /// <summary>
        /// Static call into the Java class. A null pushMessage or launchIntent is passed as a zero
        /// handle, so the Java method receives null.
        /// </summary>
        [global::Android.Runtime.Register("addDeepLinkExtras", "(Lcom/symetec/android/PushMessage;Landroid/content/Intent;)V", "")]
        protected unsafe static void AddDeepLinkExtras(global::Com.Symetec.Android.PushMessage pushMessage, global::Android.Content.Intent launchIntent)
        {
            const string __id = "addDeepLinkExtras.(Lcom/symetec/android/PushMessage;Landroid/content/Intent;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((pushMessage == null) ? IntPtr.Zero : pushMessage.Handle);
                // Takes the handle from the IJavaObject interface when launchIntent implements it,
                // and otherwise from a Java.Lang.Object cast. Either way, the same JNI handle is
                // passed.
                __args[1] = new JniArgumentValue((launchIntent == null) ? IntPtr.Zero : ((launchIntent is global::Android.Runtime.IJavaObject) ? ((global::Android.Runtime.IJavaObject)launchIntent).Handle : ((global::Java.Lang.Object)launchIntent).Handle));
                _members.StaticMethods.InvokeVoidMethod(__id, __args);
            }
            finally
            {
                // Keeps both wrappers reachable until the JNI call returns. Otherwise the
                // collector could finalize them and release their handles while Java is still
                // using them.
                GC.KeepAlive(pushMessage);
                GC.KeepAlive(launchIntent);
            }
        }

        /// <summary>
        /// Connector named in GetNotificationBuilder's Register attribute. The runtime calls it
        /// when registering native methods for a managed subclass, and it builds the delegate only
        /// on the first call.
        /// </summary>
        static Delegate GetGetNotificationBuilder_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler()
        {
            // JNINativeWrapper.CreateDelegate wraps the n_ method so that a managed exception
            // thrown inside it is handled by the runtime rather than unwinding through the JNI
            // frame.
            if (cb_getNotificationBuilder_Landroid_content_Context_Lcom_symetec_android_PushMessage_ == null)
                cb_getNotificationBuilder_Landroid_content_Context_Lcom_symetec_android_PushMessage_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Delegate)new _JniMarshal_PPLL_L(n_GetNotificationBuilder_Landroid_content_Context_Lcom_symetec_android_PushMessage_));
            return cb_getNotificationBuilder_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        }

        /// <summary>
        /// Entry point Java calls when getNotificationBuilder runs on an object whose class belongs
        /// to a managed subclass. It turns the raw handles into wrappers and calls the virtual
        /// method, so a C# override supplies the result.
        /// </summary>
        static IntPtr n_GetNotificationBuilder_Landroid_content_Context_Lcom_symetec_android_PushMessage_(IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_pushMessage)
        {
            // DoNotTransfer because these handles belong to the calling JNI frame, and the
            // wrappers must not delete them. GetObject returns the existing wrapper for an object
            // when there is one.
            var __this = global::Java.Lang.Object.GetObject<PushBroadcastReceiver>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var pushMessage = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.PushMessage>(native_pushMessage, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle gives Java a new local reference to the returned builder. A null
            // result becomes a zero handle, which Java sees as null.
            IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.GetNotificationBuilder(context, pushMessage));
            return __ret;
        }

        /// <summary>
        /// Calls the Java implementation, so an override that calls base gets the builder Java
        /// would produce.
        /// </summary>
        [global::Android.Runtime.Register("getNotificationBuilder", "(Landroid/content/Context;Lcom/symetec/android/PushMessage;)Landroid/app/Notification$Builder;", "GetGetNotificationBuilder_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler")]
        protected virtual unsafe global::Android.App.Notification.Builder GetNotificationBuilder(global::Android.Content.Context context, global::Com.Symetec.Android.PushMessage pushMessage)
        {
            const string __id = "getNotificationBuilder.(Landroid/content/Context;Lcom/symetec/android/PushMessage;)Landroid/app/Notification$Builder;";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue((pushMessage == null) ? IntPtr.Zero : pushMessage.Handle);
                // For an instance of this exact type this is a normal virtual call. For a managed
                // subclass, JniPeerMembers calls this class's Java method nonvirtually, so a base
                // call from an override does not loop back through Java into the override.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                // TransferLocalRef lets the wrapper take ownership of the returned local
                // reference. A zero handle yields null.
                return global::Java.Lang.Object.GetObject<global::Android.App.Notification.Builder>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(context);
                GC.KeepAlive(pushMessage);
            }
        }

        /// <summary>
        /// Connector for getPushOpenActivityIntent. It follows the same cache-on-first-request
        /// pattern as the other connectors.
        /// </summary>
        static Delegate GetGetPushOpenActivityIntent_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler()
        {
            if (cb_getPushOpenActivityIntent_Landroid_content_Context_Lcom_symetec_android_PushMessage_ == null)
                cb_getPushOpenActivityIntent_Landroid_content_Context_Lcom_symetec_android_PushMessage_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Delegate)new _JniMarshal_PPLL_L(n_GetPushOpenActivityIntent_Landroid_content_Context_Lcom_symetec_android_PushMessage_));
            return cb_getPushOpenActivityIntent_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        }

        /// <summary>
        /// Java-side entry for getPushOpenActivityIntent. It resolves the handles and lets the
        /// managed virtual method choose the Intent.
        /// </summary>
        static IntPtr n_GetPushOpenActivityIntent_Landroid_content_Context_Lcom_symetec_android_PushMessage_(IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_pushMessage)
        {
            var __this = global::Java.Lang.Object.GetObject<PushBroadcastReceiver>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var pushMessage = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.PushMessage>(native_pushMessage, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // The Intent returned by managed code goes back to Java as a fresh local reference, or
            // as a zero handle for null.
            IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle(__this.GetPushOpenActivityIntent(context, pushMessage));
            return __ret;
        }

        /// <summary>
        /// The default calls Java's getPushOpenActivityIntent. An override can build its own Intent
        /// or adjust the one from base.
        /// </summary>
        [global::Android.Runtime.Register("getPushOpenActivityIntent", "(Landroid/content/Context;Lcom/symetec/android/PushMessage;)Landroid/content/Intent;", "GetGetPushOpenActivityIntent_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler")]
        protected virtual unsafe global::Android.Content.Intent GetPushOpenActivityIntent(global::Android.Content.Context context, global::Com.Symetec.Android.PushMessage pushMessage)
        {
            const string __id = "getPushOpenActivityIntent.(Landroid/content/Context;Lcom/symetec/android/PushMessage;)Landroid/content/Intent;";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue((pushMessage == null) ? IntPtr.Zero : pushMessage.Handle);
                // Dispatches as in GetNotificationBuilder: virtual for this exact type, nonvirtual
                // to this Java class for managed subclasses.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                return global::Java.Lang.Object.GetObject<global::Android.Content.Intent>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(context);
                GC.KeepAlive(pushMessage);
            }
        }

        /// <summary>
        /// Connector for maybeTriggerInAppSync. Its delegate type is the void-returning form,
        /// unlike the object-returning form used by the two Intent and builder hooks.
        /// </summary>
        static Delegate GetMaybeTriggerInAppSync_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler()
        {
            if (cb_maybeTriggerInAppSync_Landroid_content_Context_Lcom_symetec_android_PushMessage_ == null)
                cb_maybeTriggerInAppSync_Landroid_content_Context_Lcom_symetec_android_PushMessage_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Delegate)new _JniMarshal_PPLL_V(n_MaybeTriggerInAppSync_Landroid_content_Context_Lcom_symetec_android_PushMessage_));
            return cb_maybeTriggerInAppSync_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        }

        /// <summary>
        /// Void callback, so nothing is returned to Java. Any result of the hook has to come from
        /// side effects of the managed method.
        /// </summary>
        static void n_MaybeTriggerInAppSync_Landroid_content_Context_Lcom_symetec_android_PushMessage_(IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_pushMessage)
        {
            var __this = global::Java.Lang.Object.GetObject<PushBroadcastReceiver>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var pushMessage = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.PushMessage>(native_pushMessage, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.MaybeTriggerInAppSync(context, pushMessage);
        }

        /// <summary>
        /// Forwards to the Java maybeTriggerInAppSync. Overrides that skip the base call replace
        /// the Java behaviour entirely.
        /// </summary>
        [global::Android.Runtime.Register("maybeTriggerInAppSync", "(Landroid/content/Context;Lcom/symetec/android/PushMessage;)V", "GetMaybeTriggerInAppSync_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler")]
        protected virtual unsafe void MaybeTriggerInAppSync(global::Android.Content.Context context, global::Com.Symetec.Android.PushMessage pushMessage)
        {
            const string __id = "maybeTriggerInAppSync.(Landroid/content/Context;Lcom/symetec/android/PushMessage;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue((pushMessage == null) ? IntPtr.Zero : pushMessage.Handle);
                // InvokeVirtualVoidMethod picks virtual or nonvirtual dispatch by the same
                // runtime-type check as the object-returning hooks.
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                GC.KeepAlive(context);
                GC.KeepAlive(pushMessage);
            }
        }

        /// <summary>
        /// Connector for onBackgroundPush, registered under the name given in that method's
        /// Register attribute.
        /// </summary>
        static Delegate GetOnBackgroundPush_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler()
        {
            if (cb_onBackgroundPush_Landroid_content_Context_Lcom_symetec_android_PushMessage_ == null)
                cb_onBackgroundPush_Landroid_content_Context_Lcom_symetec_android_PushMessage_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Delegate)new _JniMarshal_PPLL_V(n_OnBackgroundPush_Landroid_content_Context_Lcom_symetec_android_PushMessage_));
            return cb_onBackgroundPush_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        }

        /// <summary>
        /// Java-side entry for onBackgroundPush. The wrappers are borrowed views of the caller's
        /// handles and are not owned here.
        /// </summary>
        static void n_OnBackgroundPush_Landroid_content_Context_Lcom_symetec_android_PushMessage_(IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_pushMessage)
        {
            var __this = global::Java.Lang.Object.GetObject<PushBroadcastReceiver>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var pushMessage = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.PushMessage>(native_pushMessage, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.OnBackgroundPush(context, pushMessage);
        }

        /// <summary>
        /// Forwards to the Java onBackgroundPush. Null arguments reach Java as null.
        /// </summary>
        [global::Android.Runtime.Register("onBackgroundPush", "(Landroid/content/Context;Lcom/symetec/android/PushMessage;)V", "GetOnBackgroundPush_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler")]
        protected virtual unsafe void OnBackgroundPush(global::Android.Content.Context context, global::Com.Symetec.Android.PushMessage pushMessage)
        {
            const string __id = "onBackgroundPush.(Landroid/content/Context;Lcom/symetec/android/PushMessage;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue((pushMessage == null) ? IntPtr.Zero : pushMessage.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                // The finally block keeps the arguments alive even when the Java call throws, so
                // their handles stay valid for the whole call.
                GC.KeepAlive(context);
                GC.KeepAlive(pushMessage);
            }
        }

        /// <summary>
        /// Connector for onPushDismissed. If it is renamed, it must also change in the Register
        /// attribute that names it, or native registration cannot find it.
        /// </summary>
        static Delegate GetOnPushDismissed_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler()
        {
            if (cb_onPushDismissed_Landroid_content_Context_Lcom_symetec_android_PushMessage_ == null)
                cb_onPushDismissed_Landroid_content_Context_Lcom_symetec_android_PushMessage_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Delegate)new _JniMarshal_PPLL_V(n_OnPushDismissed_Landroid_content_Context_Lcom_symetec_android_PushMessage_));
            return cb_onPushDismissed_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        }

        /// <summary>
        /// Java-side entry for onPushDismissed. It dispatches to the managed virtual method.
        /// </summary>
        static void n_OnPushDismissed_Landroid_content_Context_Lcom_symetec_android_PushMessage_(IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_pushMessage)
        {
            var __this = global::Java.Lang.Object.GetObject<PushBroadcastReceiver>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var pushMessage = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.PushMessage>(native_pushMessage, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.OnPushDismissed(context, pushMessage);
        }

        /// <summary>
        /// Forwards to the Java onPushDismissed.
        /// </summary>
        [global::Android.Runtime.Register("onPushDismissed", "(Landroid/content/Context;Lcom/symetec/android/PushMessage;)V", "GetOnPushDismissed_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler")]
        protected virtual unsafe void OnPushDismissed(global::Android.Content.Context context, global::Com.Symetec.Android.PushMessage pushMessage)
        {
            const string __id = "onPushDismissed.(Landroid/content/Context;Lcom/symetec/android/PushMessage;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue((pushMessage == null) ? IntPtr.Zero : pushMessage.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                GC.KeepAlive(context);
                GC.KeepAlive(pushMessage);
            }
        }

        /// <summary>
        /// Connector for onPushOpened. It creates the delegate once and returns the cached instance
        /// afterwards.
        /// </summary>
        static Delegate GetOnPushOpened_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler()
        {
            if (cb_onPushOpened_Landroid_content_Context_Lcom_symetec_android_PushMessage_ == null)
                cb_onPushOpened_Landroid_content_Context_Lcom_symetec_android_PushMessage_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Delegate)new _JniMarshal_PPLL_V(n_OnPushOpened_Landroid_content_Context_Lcom_symetec_android_PushMessage_));
            return cb_onPushOpened_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        }

        /// <summary>
        /// Java-side entry for onPushOpened. It dispatches to the managed virtual method.
        /// </summary>
        static void n_OnPushOpened_Landroid_content_Context_Lcom_symetec_android_PushMessage_(IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_pushMessage)
        {
            var __this = global::Java.Lang.Object.GetObject<PushBroadcastReceiver>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var pushMessage = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.PushMessage>(native_pushMessage, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.OnPushOpened(context, pushMessage);
        }

        /// <summary>
        /// Forwards to the Java onPushOpened.
        /// </summary>
        [global::Android.Runtime.Register("onPushOpened", "(Landroid/content/Context;Lcom/symetec/android/PushMessage;)V", "GetOnPushOpened_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler")]
        protected virtual unsafe void OnPushOpened(global::Android.Content.Context context, global::Com.Symetec.Android.PushMessage pushMessage)
        {
            const string __id = "onPushOpened.(Landroid/content/Context;Lcom/symetec/android/PushMessage;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue((pushMessage == null) ? IntPtr.Zero : pushMessage.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                GC.KeepAlive(context);
                GC.KeepAlive(pushMessage);
            }
        }

        /// <summary>
        /// Connector for onPushReceived. It follows the same pattern as the other void hooks.
        /// </summary>
        static Delegate GetOnPushReceived_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler()
        {
            if (cb_onPushReceived_Landroid_content_Context_Lcom_symetec_android_PushMessage_ == null)
                cb_onPushReceived_Landroid_content_Context_Lcom_symetec_android_PushMessage_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Delegate)new _JniMarshal_PPLL_V(n_OnPushReceived_Landroid_content_Context_Lcom_symetec_android_PushMessage_));
            return cb_onPushReceived_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        }

        /// <summary>
        /// Java-side entry for onPushReceived. It dispatches to the managed virtual method.
        /// </summary>
        static void n_OnPushReceived_Landroid_content_Context_Lcom_symetec_android_PushMessage_(IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_pushMessage)
        {
            var __this = global::Java.Lang.Object.GetObject<PushBroadcastReceiver>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var pushMessage = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.PushMessage>(native_pushMessage, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.OnPushReceived(context, pushMessage);
        }

        /// <summary>
        /// Forwards to the Java onPushReceived.
        /// </summary>
        [global::Android.Runtime.Register("onPushReceived", "(Landroid/content/Context;Lcom/symetec/android/PushMessage;)V", "GetOnPushReceived_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler")]
        protected virtual unsafe void OnPushReceived(global::Android.Content.Context context, global::Com.Symetec.Android.PushMessage pushMessage)
        {
            const string __id = "onPushReceived.(Landroid/content/Context;Lcom/symetec/android/PushMessage;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue((pushMessage == null) ? IntPtr.Zero : pushMessage.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                GC.KeepAlive(context);
                GC.KeepAlive(pushMessage);
            }
        }

        /// <summary>
        /// The empty connector name means no native callback is registered, so Java's onReceive
        /// never calls into managed code. Sealing prevents a managed override that Java would never
        /// invoke.
        /// </summary>
        [global::Android.Runtime.Register("onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V", "")]
        public sealed override unsafe void OnReceive(global::Android.Content.Context context, global::Android.Content.Intent intent)
        {
            const string __id = "onReceive.(Landroid/content/Context;Landroid/content/Intent;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object)intent).Handle);
                // A nonvirtual call always runs this Java class's onReceive, even when the object
                // belongs to a subclass.
                _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                GC.KeepAlive(context);
                GC.KeepAlive(intent);
            }
        }

        /// <summary>
        /// Connector for pushTrackDelivered. It has the same lazy creation and caching as the other
        /// connectors.
        /// </summary>
        static Delegate GetPushTrackDelivered_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler()
        {
            if (cb_pushTrackDelivered_Landroid_content_Context_Lcom_symetec_android_PushMessage_ == null)
                cb_pushTrackDelivered_Landroid_content_Context_Lcom_symetec_android_PushMessage_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate((Delegate)new _JniMarshal_PPLL_V(n_PushTrackDelivered_Landroid_content_Context_Lcom_symetec_android_PushMessage_));
            return cb_pushTrackDelivered_Landroid_content_Context_Lcom_symetec_android_PushMessage_;
        }

        /// <summary>
        /// Java-side entry for pushTrackDelivered. It dispatches to the managed virtual method.
        /// </summary>
        static void n_PushTrackDelivered_Landroid_content_Context_Lcom_symetec_android_PushMessage_(IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_pushMessage)
        {
            var __this = global::Java.Lang.Object.GetObject<PushBroadcastReceiver>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var context = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            var pushMessage = global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.PushMessage>(native_pushMessage, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.PushTrackDelivered(context, pushMessage);
        }

        /// <summary>
        /// Forwards to the Java pushTrackDelivered. Overrides that still want Java's behaviour must
        /// call base.
        /// </summary>
        [global::Android.Runtime.Register("pushTrackDelivered", "(Landroid/content/Context;Lcom/symetec/android/PushMessage;)V", "GetPushTrackDelivered_Landroid_content_Context_Lcom_symetec_android_PushMessage_Handler")]
        protected virtual unsafe void PushTrackDelivered(global::Android.Content.Context context, global::Com.Symetec.Android.PushMessage pushMessage)
        {
            const string __id = "pushTrackDelivered.(Landroid/content/Context;Lcom/symetec/android/PushMessage;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue((pushMessage == null) ? IntPtr.Zero : pushMessage.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                GC.KeepAlive(context);
                GC.KeepAlive(pushMessage);
            }
        }
    }
}
