// Stand-in for the Unity engine's scene and script runtime (UnityEngine): objects, components,
// script messages, coroutines and the frame loop, as the game's scripts use them. Nothing is
// rendered; Engine.Frame, called only by the host and the tests, runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object) a == null || a._destroyed, bNull = (object) b == null || b._destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Here a destroyed object does not Equals null, unlike Unity, whose Equals follows the
		/// same destroyed-is-null rule as ==.
		/// </summary>
		public override bool Equals (object other)
		{
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static void Destroy (Object obj)
		{
			// This stub destroys at once, so the object compares equal to null on the very next
			// line, whereas Unity waits until the end of the current frame.
			if (obj != null) obj.DestroyNow ();
		}

		internal virtual void DestroyNow ()
		{
			_destroyed = true;
		}

		// Only additive loads happen here, so nothing is ever unloaded.
		public static void DontDestroyOnLoad (Object target) { }

		public static Object[] FindObjectsOfType (Type type)
		{
			return GameObject.All.Where (g => g.activeInHierarchy).SelectMany (g => g.Components)
				.Where (type.IsInstanceOfType).ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> All = new List<GameObject> ();
		internal readonly List<Component> Components = new List<Component> ();
		private bool _activeSelf = true;

		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			All.Add (this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		internal bool activeInHierarchy
		{
			get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (_activeSelf == value) return;
			bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			_activeSelf = value;
			if (parentActive) ActiveChanged (value);
		}

		// Awake and OnEnable (or OnDisable) run parent first, each object's components in order.
		private void ActiveChanged (bool active)
		{
			foreach (var component in Components.ToArray ()) component.ActiveChanged (active);
			foreach (var child in transform.Children.ToArray ())
				if (child.gameObject._activeSelf) child.gameObject.ActiveChanged (active);
		}

		private void Attach (Component component)
		{
			component.gameObject = this;
			Components.Add (component);
			if (activeInHierarchy) component.ActiveChanged (true);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return (T) AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			var component = (Component) Activator.CreateInstance (type);
			Attach (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return Components.OfType<T> ().FirstOrDefault ();
		}

		// Searches this object, then its active children depth first.
		public T GetComponentInChildren<T> () where T : Component
		{
			if (!activeInHierarchy) return null;
			var own = GetComponent<T> ();
			return own ?? transform.Children.Select (c => c.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		// Calls the method on every script of this object, private ones included; a text value is
		// converted to the method's parameter type, as the host types it.
		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (var script in Components.OfType<MonoBehaviour> ().ToArray ())
			{
				var method = MonoBehaviour.Find (script.GetType (), methodName);
				if (method == null) continue;
				received = true;
				var parameters = method.GetParameters ();
				// Unity passes the value as it is, without conversion. Here text is converted for
				// a non-string parameter, and a failed conversion throws out of SendMessage
				// instead of being logged.
				if (parameters.Length == 1 && value is string text && parameters[0].ParameterType != typeof (string))
					value = Convert.ChangeType (text, parameters[0].ParameterType, CultureInfo.InvariantCulture);
				script.Call (method, parameters.Length == 0 ? null : new[] { value });
			}
			if (!received) Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name)
		{
			// Only whole names match here, whereas Unity's Find also accepts a path with slashes.
			return All.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		internal override void DestroyNow ()
		{
			if (transform.parent != null) transform.parent.Children.Remove (transform);
			DestroyTree ();
		}

		private void DestroyTree ()
		{
			// Destroying sends OnDisable but never OnDestroy, unlike Unity, which sends OnDestroy
			// to the awoken scripts it destroys.
			if (activeInHierarchy) ActiveChanged (false);
			foreach (var child in transform.Children.ToArray ()) child.gameObject.DestroyTree ();
			foreach (var component in Components) component._destroyed = true;
			All.Remove (this);
			_destroyed = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer> (); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody> (); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider> (); }
		}

		public Light light
		{
			get { return GetComponent<Light> (); }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		internal virtual void ActiveChanged (bool active) { }

		internal override void DestroyNow ()
		{
			if (gameObject.activeInHierarchy) ActiveChanged (false);
			gameObject.Components.Remove (this);
			_destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				EnabledChanged ();
			}
		}

		internal virtual void EnabledChanged () { }
	}

	public class MonoBehaviour : Behaviour
	{
		private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo> ();
		internal bool _awoken, _started;
		private bool _onEnabled;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Engine.StartCoroutine (this, routine);
		}

		// A script message is found by name on the class or its bases, private ones included.
		internal static MethodInfo Find (Type type, string name)
		{
			MethodInfo method;
			if (Messages.TryGetValue ((type, name), out method)) return method;
			for (var t = type; method == null && t != typeof (MonoBehaviour); t = t.BaseType)
				method = t.GetMethods (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (m => m.Name == name);
			return Messages[(type, name)] = method;
		}

		internal void Send (string message)
		{
			var method = Find (GetType (), message);
			if (method != null) Call (method, null);
		}

		// An exception in a script is logged, and the frame goes on.
		internal void Call (MethodInfo method, object[] args)
		{
			try
			{
				method.Invoke (this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException (e.InnerException);
			}
		}

		internal override void ActiveChanged (bool active)
		{
			if (active && !_awoken)
			{
				_awoken = true;
				Send ("Awake");
			}
			if (!active) Engine.StopCoroutines (this);
			Toggle (active && enabled);
		}

		internal override void EnabledChanged ()
		{
			if (_awoken && gameObject.activeInHierarchy) Toggle (enabled);
		}

		private void Toggle (bool on)
		{
			if (on == _onEnabled) return;
			_onEnabled = on;
			Send (on ? "OnEnable" : "OnDisable");
		}

		internal bool Running
		{
			get { return enabled && _awoken && !_destroyed && gameObject.activeInHierarchy; }
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> Children = new List<Transform> ();
		private Transform _parent;

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 localEulerAngles
		{
			set { localRotation = Quaternion.Euler (value); }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			// This stub has no scale, so only the parents' rotation and offset convert between
			// world and local, whereas Unity also applies scale.
			set { localPosition = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				var worldPosition = position;
				var worldRotation = rotation;
				if (_parent != null) _parent.Children.Remove (this);
				_parent = value;
				if (value != null) value.Children.Add (this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Transform GetChild (int index)
		{
			return Children[index];
		}

		public IEnumerator GetEnumerator ()
		{
			return Children.ToList ().GetEnumerator ();
		}

		public void LookAt (Transform target)
		{
			rotation = Quaternion.LookRotation (target.position - position);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler (new Vector3 (xAngle, yAngle, zAngle));
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			var turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float Seconds;

		public WaitForSeconds (float seconds)
		{
			Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour Owner;
		internal IEnumerator Routine;
		internal Func<bool> Ready;
		internal bool AtEndOfFrame, Done;
	}

	/// <summary>
	/// The frame loop and the world's reset, for the host and the tests.
	/// </summary>
	public static class Engine
	{
		private static readonly List<Coroutine> Coroutines = new List<Coroutine> ();

		// Runs the coroutine at once up to its first yield.
		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine { Owner = owner, Routine = routine };
			Coroutines.Add (coroutine);
			Step (coroutine);
			return coroutine;
		}

		internal static void StopCoroutines (MonoBehaviour owner)
		{
			foreach (var coroutine in Coroutines) if (ReferenceEquals (coroutine.Owner, owner)) coroutine.Done = true;
		}

		private static void Step (Coroutine coroutine)
		{
			try
			{
				coroutine.Done = !coroutine.Routine.MoveNext ();
			}
			catch (Exception e)
			{
				coroutine.Done = true;
				Debug.LogException (e);
			}
			if (coroutine.Done) return;
			var yielded = coroutine.Routine.Current;
			int frame = Time.frameCount;
			coroutine.AtEndOfFrame = yielded is WaitForEndOfFrame;
			if (yielded is WaitForSeconds wait)
			{
				double until = Time._time + wait.Seconds - 1e-6;
				coroutine.Ready = () => Time.frameCount > frame && Time._time >= until;
			}
			else if (yielded is Coroutine other) coroutine.Ready = () => other.Done;
			else if (yielded is WWW www) coroutine.Ready = () => www.isDone;
			else if (yielded is AssetBundleRequest request) coroutine.Ready = () => request.isDone;
			else coroutine.Ready = () => Time.frameCount > frame;
		}

		private static void Resume (bool endOfFrame)
		{
			foreach (var coroutine in Coroutines.ToArray ())
			{
				if (coroutine.Done || coroutine.AtEndOfFrame != endOfFrame) continue;
				if (coroutine.Owner == null || !coroutine.Owner.gameObject.activeInHierarchy) coroutine.Done = true;
				else if (endOfFrame || coroutine.Ready ()) Step (coroutine);
			}
			Coroutines.RemoveAll (c => c.Done);
		}

		private static List<MonoBehaviour> Scripts ()
		{
			return GameObject.All.ToArray ().SelectMany (g => g.Components).OfType<MonoBehaviour> ().ToList ();
		}

		/// <summary>
		/// One frame: time advances, due Starts run, then the physics step's messages, if any,
		/// then Updates, resumed coroutines and the end-of-frame ones.
		/// </summary>
		public static void Frame (float seconds = 1f / 60, Action physics = null)
		{
			Time.Advance (seconds);
			Input.NextFrame ();
			List<MonoBehaviour> due;
			while ((due = Scripts ().Where (s => s.Running && !s._started).ToList ()).Count > 0)
				foreach (var script in due)
					if (script.Running && !script._started)
					{
						script._started = true;
						script.Send ("Start");
					}
			if (physics != null) physics ();
			foreach (var script in Scripts ())
				if (script.Running && script._started) script.Send ("Update");
			Resume (false);
			Resume (true);
		}

		/// <summary>
		/// Empties the world: every object is gone (without messages) and time, input, screen,
		/// audio, quality and the preferences' cache start over.
		/// </summary>
		public static void Reset ()
		{
			foreach (var gameObject in GameObject.All)
			{
				gameObject._destroyed = true;
				foreach (var component in gameObject.Components) component._destroyed = true;
			}
			GameObject.All.Clear ();
			Coroutines.Clear ();
			Time.Reset ();
			Input.Reset ();
			Screen.SetResolution (960, 600, false);
			AudioListener.volume = 1;
			QualitySettings.SetQualityLevel (0);
			PlayerPrefs.FilePath = PlayerPrefs.FilePath; // read again, as at a new start
			Application.dataPath = Application.DefaultDataPath;
		}
	}
}
