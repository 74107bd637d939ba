/*
 * Exposes a Java check-in object, its nested contact class and its validation exception to C# as
 * thin peer wrappers over JNI. Each member forwards to a Java method by name and signature through
 * the static _members table of its own class. It converts arguments to JNI values and wraps
 * returned references as managed peers or as .NET strings, lists and dictionaries. Instances reach
 * C# through the static factories AtLocation and Contact.WithName, through setters that return a
 * wrapper, or through the runtime's handle constructor. No managed state is kept beyond the Java
 * reference each peer holds.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Symetec.Android {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin']"
	[global::Android.Runtime.Register ("com/kumulos/android/KumulosCheckin", DoNotGenerateAcw=true)]
	public sealed class KumulosCheckin : global::Java.Lang.Object {

		/// <summary>
		/// Returns the JNI class reference that _members resolved for the bound Java class. It is
		/// declared new so that, inside this assembly, it hides the inherited member of the same
		/// name and gives this class's reference instead.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base runtime this class's cached member table, so that operations the base
		/// class performs resolve against the bound Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the bound Java class to the base runtime. It reads the same _members table as
		/// class_ref, so the two always name the same class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass: the type passed to the _members constructor,
		/// which keeps the Java and managed sides of the pair consistent.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java reference; transfer says
		/// whether this peer takes over releasing it. Because it is internal, outside code obtains
		/// checkins through AtLocation or the chained setters.
		/// </summary>
		internal KumulosCheckin (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}


		/// <summary>
		/// Each read calls getCheckedInAt on the Java object; InvokeAbstractObjectMethod dispatches
		/// virtually. The local reference is handed to GetObject with TransferLocalRef, so the
		/// wrapper takes charge of releasing it.
		/// </summary>
		public unsafe global::Java.Util.Date CheckedInAt {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin']/method[@name='getCheckedInAt' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCheckedInAt", "()Ljava/util/Date;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getCheckedInAt.()Ljava/util/Date;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same pattern as CheckedInAt, for the check-out time. The value is read from Java on
		/// every access and never cached in the peer.
		/// </summary>
		public unsafe global::Java.Util.Date CheckedOutAt {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin']/method[@name='getCheckedOutAt' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCheckedOutAt", "()Ljava/util/Date;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getCheckedOutAt.()Ljava/util/Date;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Wraps the java.util.List returned by getContacts in a JavaList, which presents it as an
		/// IList whose elements come out as Contact peers.
		/// </summary>
		public unsafe global::System.Collections.Generic.IList<global::Com.Symetec.Android.KumulosCheckin.Contact> Contacts {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin']/method[@name='getContacts' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getContacts", "()Ljava/util/List;", "")]
			get {
				return global::Android.Runtime.JavaList<global::Com.Symetec.Android.KumulosCheckin.Contact>.FromJniHandle (_members.InstanceMethods.InvokeAbstractObjectMethod ("getContacts.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// This is a primitive result: the int comes back directly, so unlike the object getters
		/// there is no reference to own or release.
		/// </summary>
		public unsafe int Id {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin']/method[@name='getId' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getId", "()I", "")]
			get {
				return _members.InstanceMethods.InvokeAbstractInt32Method ("getId.()I", this, null);
			}
		}

		/// <summary>
		/// JNIEnv.GetString copies the Java string into a .NET string; TransferLocalRef lets it
		/// release the local reference afterwards.
		/// </summary>
		public unsafe string Location {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin']/method[@name='getLocation' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getLocation", "()Ljava/lang/String;", "")]
			get {
				return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getLocation.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads the value that SetPartySize writes, going back to Java on each access.
		/// </summary>
		public unsafe int PartySize {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin']/method[@name='getPartySize' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getPartySize", "()I", "")]
			get {
				return _members.InstanceMethods.InvokeAbstractInt32Method ("getPartySize.()I", this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin']/method[@name='addContact' and count(parameter)=1 and parameter[1][@type='com.kumulos.android.KumulosCheckin.Contact']]"
		[global::Android.Runtime.Register ("addContact", "(Lcom/kumulos/android/KumulosCheckin$Contact;)Lcom/kumulos/android/KumulosCheckin;", "")]
		public unsafe global::Com.Symetec.Android.KumulosCheckin AddContact (global::Com.Symetec.Android.KumulosCheckin.Contact contact)
		{
			// Passes the contact's Java handle to addContact and wraps the checkin that Java
			// returns, so calls can be chained. A null contact is sent to Java as a null
			// reference, and the Java method decides what happens then.
			try {
				// stackalloc keeps the one-element JNI argument array on the stack for the
				// duration of the call, so no heap allocation is needed. The array must not
				// outlive this method.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((contact == null) ? IntPtr.Zero : ((global::Java.Lang.Object) contact).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("addContact.(Lcom/kumulos/android/KumulosCheckin$Contact;)Lcom/kumulos/android/KumulosCheckin;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.KumulosCheckin> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed contact reachable until the JNI call has returned. Otherwise
				// the collector could finalize it and release the Java handle that __args still
				// passes to Java.
				GC.KeepAlive (contact);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin']/method[@name='atLocation' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("atLocation", "(Ljava/lang/String;)Lcom/kumulos/android/KumulosCheckin;", "")]
		public static unsafe global::Com.Symetec.Android.KumulosCheckin AtLocation (string identity)
		{
			// Static factory. identity becomes a new Java string local reference before the try,
			// so the finally only runs once there is a reference to delete.
			var native_identity = global::Android.Runtime.JNIEnv.NewString (identity);
		try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_identity);
				// StaticMethods calls on the class itself, so no instance is needed. The lookup
				// key joins the method name and JNI signature, and both must match the Java method
				// exactly.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("atLocation.(Ljava/lang/String;)Lcom/kumulos/android/KumulosCheckin;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.KumulosCheckin> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			// Frees the temporary Java string whether or not the call throws, so that repeated
			// calls do not fill the JNI local reference table.
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_identity);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin']/method[@name='setPartySize' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setPartySize", "(I)Lcom/kumulos/android/KumulosCheckin;", "")]
		public unsafe global::Com.Symetec.Android.KumulosCheckin SetPartySize (int number)
		{
			// An int argument carries no reference, so unlike the other setters there is nothing
			// to free or keep alive and no try/finally is needed. Because the wrapper is returned,
			// calls chain, as in AtLocation(id).SetPartySize(4).
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (number);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("setPartySize.(I)Lcom/kumulos/android/KumulosCheckin;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.KumulosCheckin> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Per-class cache of the JNI class and method IDs, keyed by the Java class name. Every
		/// member of this class goes through it, and each nested class holds its own table under
		/// its $-separated binary name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/kumulos/android/KumulosCheckin", typeof (KumulosCheckin));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']"
		[global::Android.Runtime.Register ("com/kumulos/android/KumulosCheckin$Contact", DoNotGenerateAcw=true)]
		public sealed class Contact : global::Java.Lang.Object {

			/// <summary>
			/// Same role as the outer class_ref, but resolved from Contact's own _members, so it
			/// refers to the nested Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base runtime Contact's member table rather than the outer class's table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Comes from the same table as class_ref, so both name the nested Java class.
			/// </summary>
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
			/// Runtime wrapping constructor. Public code gets contacts from WithName or from the
			/// list returned by KumulosCheckin.Contacts.
			/// </summary>
			internal Contact (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}


			/// <summary>
			/// The contact has its own check-out time, separate from the checkin's CheckedOutAt,
			/// and it is read from Java on every access.
			/// </summary>
			public unsafe global::Java.Util.Date CheckedOutAt {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='getCheckedOutAt' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getCheckedOutAt", "()Ljava/util/Date;", "")]
				get {
					return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getCheckedOutAt.()Ljava/util/Date;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Read from Java on each access. Nothing in this wrapper ties the value to a
			/// particular KumulosCheckin instance.
			/// </summary>
			public unsafe int CheckinId {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='getCheckinId' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getCheckinId", "()I", "")]
				get {
					return _members.InstanceMethods.InvokeAbstractInt32Method ("getCheckinId.()I", this, null);
				}
			}

			/// <summary>
			/// Reads back the value that SetEmailAddress writes, copied into a .NET string by
			/// GetString.
			/// </summary>
			public unsafe string EmailAddress {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='getEmailAddress' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getEmailAddress", "()Ljava/lang/String;", "")]
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getEmailAddress.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// This binding has no setter for the first name; from C# it can only be given through
			/// the two-argument WithName.
			/// </summary>
			public unsafe string FirstName {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='getFirstName' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getFirstName", "()Ljava/lang/String;", "")]
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getFirstName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			public unsafe int Id {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='getId' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getId", "()I", "")]
				get {
					return _members.InstanceMethods.InvokeAbstractInt32Method ("getId.()I", this, null);
				}
			}

			/// <summary>
			/// InvokeAbstractBooleanMethod returns the Java boolean as a C# bool, with no reference
			/// handling.
			/// </summary>
			public unsafe bool IsCheckedIn {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='isCheckedIn' and count(parameter)=0]"
				[global::Android.Runtime.Register ("isCheckedIn", "()Z", "")]
				get {
					return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isCheckedIn.()Z", this, null);
				}
			}

			/// <summary>
			/// Set only through either WithName overload; this binding has no setter for it.
			/// </summary>
			public unsafe string LastName {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='getLastName' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getLastName", "()Ljava/lang/String;", "")]
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getLastName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Wraps the returned java.util.Map in a JavaDictionary over the Java map handle and
			/// exposes it as an IDictionary of strings.
			/// </summary>
			public unsafe global::System.Collections.Generic.IDictionary<string, string> Meta {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='getMeta' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getMeta", "()Ljava/util/Map;", "")]
				get {
					return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (_members.InstanceMethods.InvokeAbstractObjectMethod ("getMeta.()Ljava/util/Map;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Reads back what SetSmsNumber writes, with the same string conversion as
			/// EmailAddress.
			/// </summary>
			public unsafe string SmsNumber {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='getSmsNumber' and count(parameter)=0]"
				[global::Android.Runtime.Register ("getSmsNumber", "()Ljava/lang/String;", "")]
				get {
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getSmsNumber.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='setEmailAddress' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setEmailAddress", "(Ljava/lang/String;)Lcom/kumulos/android/KumulosCheckin$Contact;", "")]
			public unsafe global::Com.Symetec.Android.KumulosCheckin.Contact SetEmailAddress (string emailAddress)
			{
				// Creates a Java string from emailAddress, calls setEmailAddress and returns the
				// wrapped result so setters can be chained. The local reference to the string is
				// deleted in the finally.
				var native_emailAddress = global::Android.Runtime.JNIEnv.NewString (emailAddress);
			try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_emailAddress);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("setEmailAddress.(Ljava/lang/String;)Lcom/kumulos/android/KumulosCheckin$Contact;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.KumulosCheckin.Contact> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_emailAddress);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='setMeta' and count(parameter)=1 and parameter[1][@type='java.util.Map']]"
			[global::Android.Runtime.Register ("setMeta", "(Ljava/util/Map;)Lcom/kumulos/android/KumulosCheckin$Contact;", "")]
			public unsafe global::Com.Symetec.Android.KumulosCheckin.Contact SetMeta (global::System.Collections.Generic.IDictionary<string, string> meta)
			{
				// Turns the .NET dictionary into a local JNI reference to a Java map, which is
				// what the setMeta signature expects.
				var native_meta = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (meta);
			try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_meta);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("setMeta.(Ljava/util/Map;)Lcom/kumulos/android/KumulosCheckin$Contact;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.KumulosCheckin.Contact> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				// The map reference is deleted only after the call has returned, so it stays valid
				// for the whole JNI call.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_meta);
				// Keeps meta reachable until this point, so it cannot be collected while its
				// converted form is in use.
				GC.KeepAlive (meta);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='setSmsNumber' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setSmsNumber", "(Ljava/lang/String;)Lcom/kumulos/android/KumulosCheckin$Contact;", "")]
			public unsafe global::Com.Symetec.Android.KumulosCheckin.Contact SetSmsNumber (string number)
			{
				// Same flow as SetEmailAddress; the value in number becomes the single String
				// argument.
				var native_number = global::Android.Runtime.JNIEnv.NewString (number);
			try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_number);
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("setSmsNumber.(Ljava/lang/String;)Lcom/kumulos/android/KumulosCheckin$Contact;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.KumulosCheckin.Contact> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_number);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='toJSONObject' and count(parameter)=0]"
			[global::Android.Runtime.Register ("toJSONObject", "()Lorg/json/JSONObject;", "")]
			protected unsafe global::Org.Json.JSONObject ToJSONObject ()
			{
				// Returns the contact's JSON form as an Org.Json.JSONObject wrapper. Being
				// protected, it can only be called from inside Contact.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (_members.InstanceMethods.InvokeAbstractObjectMethod ("toJSONObject.()Lorg/json/JSONObject;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='withName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("withName", "(Ljava/lang/String;)Lcom/kumulos/android/KumulosCheckin$Contact;", "")]
			public static unsafe global::Com.Symetec.Android.KumulosCheckin.Contact WithName (string lastName)
			{
				// Static factory for a contact that has only a last name. Use the two-argument
				// overload to give a first name as well.
				var native_lastName = global::Android.Runtime.JNIEnv.NewString (lastName);
			try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_lastName);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("withName.(Ljava/lang/String;)Lcom/kumulos/android/KumulosCheckin$Contact;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.KumulosCheckin.Contact> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_lastName);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.Contact']/method[@name='withName' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("withName", "(Ljava/lang/String;Ljava/lang/String;)Lcom/kumulos/android/KumulosCheckin$Contact;", "")]
			public static unsafe global::Com.Symetec.Android.KumulosCheckin.Contact WithName (string lastName, string firstName)
			{
				// Both Java strings are created before the try, and both are deleted in the
				// finally after the call.
				var native_lastName = global::Android.Runtime.JNIEnv.NewString (lastName);
				var native_firstName = global::Android.Runtime.JNIEnv.NewString (firstName);
			try {
					// The argument order follows the JNI signature, lastName first and then
					// firstName, and Java receives them in exactly this order.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_lastName);
					__args [1] = new JniArgumentValue (native_firstName);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("withName.(Ljava/lang/String;Ljava/lang/String;)Lcom/kumulos/android/KumulosCheckin$Contact;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Symetec.Android.KumulosCheckin.Contact> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_lastName);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_firstName);
				}
			}

			/// <summary>
			/// Contact's own member table, keyed by the nested binary name, which contains a $.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/kumulos/android/KumulosCheckin$Contact", typeof (Contact));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.ValidationException']"
		[global::Android.Runtime.Register ("com/kumulos/android/KumulosCheckin$ValidationException", DoNotGenerateAcw=true)]
		public class ValidationException : global::Java.Lang.Exception {

			internal static new IntPtr class_ref {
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
			/// Protected rather than internal because the class is not sealed, so subclasses can
			/// also be wrapped around existing Java exceptions.
			/// </summary>
			protected ValidationException (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for the nested exception class; the constructor below uses it to create
			/// the Java object.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/kumulos/android/KumulosCheckin$ValidationException", typeof (ValidationException));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.kumulos.android']/class[@name='KumulosCheckin.ValidationException']/constructor[@name='KumulosCheckin.ValidationException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
			public unsafe ValidationException (string message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle means the Java object already exists and this peer is being
				// attached to it, so no second Java instance is created.
				if (Handle != IntPtr.Zero)
					return;

				// Java copy of message, passed to the Java (String) constructor and deleted in the
				// finally.
				var native_message = global::Android.Runtime.JNIEnv.NewString (message);
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_message);
					// Creation takes three steps. StartCreateInstance allocates the Java object
					// for GetType(), which may be a managed subclass; SetHandle binds it to this
					// peer; and FinishCreateInstance runs the constructor. Binding before the
					// constructor runs lets any callback made during construction find this peer.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
				} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
				}
			}

		}
	}
}
#pragma warning restore 1591
