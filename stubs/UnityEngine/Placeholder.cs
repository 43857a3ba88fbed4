// Stand-in of Unity's authored prefabs: a prefab that is not
// here is a blank object marked as a placeholder. On it, GetComponent / GetComponentInChildren of a
// concrete component class finds a blank one, Transform.Find of a name or path finds a blank child,
// and Instantiate gives a placeholder. The children that the class's InitChild and Awake look for by name
// (the names it compares, read from its code) stand under it as blank children (under a prefab of parts only, those
// that the method loading it compares), and the names it compares among
// a named child's own children under that child. The game's part fields (public or [SerializeField] GameObject,
// Transform or component fields left empty, and the empty slots of GameObject or Transform arrays
// made with their length, as long as the code's constant indexes need) get blank children, filled the same way a few levels deep, before Awake, as
// a prefab's values are set before its Awake (a serialized array as an empty one, one of plain data with one blank element; an array of
// records that the code looks up by a name it passes as one record per such name). A class-less blank
// standing alone (a template from a part's field that the code instantiated) answers a look-up with a part filled
// the same way, object references too. A message sent to a
// placeholder that none of its parts takes finds the blank part that takes it (Receiver), a placeholder whose
// children the code walks holds the children the walking method compares names with (Walked), and a sound
// that is not here is a blank clip (IsSound, Sound); of several part classes that the caller looks up in turn on one
// blank, it holds only the one whose code names the screen shown, on a child (Screened); a prefab of one view class holds
// no other view of its kind (OtherView). Every other object keeps the engine's answers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
	public static class Placeholder
	{
		const int DEPTH = 5;

		public static void Mark(GameObject go) { go.placeholder = true; }

		// the game keeps its sounds in folders named Sound (Resources' LocalRes/Sound, the downloaded
		// bundles' Sound/): a sound that is not here is a blank clip of its name
		internal static bool IsSound(string path)
		{
			string dir = System.IO.Path.GetDirectoryName(path.Replace('\\', '/')) ?? "";
			return System.IO.Path.GetFileName(dir) == "Sound";
		}
		internal static AudioClip Sound(string path) { return new AudioClip { name = System.IO.Path.GetFileNameWithoutExtension(path) }; }

		// a prefab that is not here, loaded by the game's code that hands it straight to Instantiate
		// (Instantiate(Resources.Load(path)), which would throw on Unity's null): a blank object of no class,
		// gone at the end of the frame, so that only its copy stays in the scene. Every other load keeps the null.
		internal static GameObject Prefab(string name)
		{
			var go = new GameObject(name) { placeholder = true };
			loadedPrefabs.Add(go, go);
			Object.Destroy(go);
			return go;
		}

		// a SpriteStudio sprite in a copy of such a prefab (the result's level-up, Quest/ResultLevelUp, whose end
		// GameBattle2 waits for with IsAnimationFinished) plays its blank animation once, as a one-shot effect's prefab does
		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, GameObject> loadedPrefabs = new System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, GameObject>();
		static void PlayOnce(GameObject go, Component c)
		{
			GameObject original;
			if (c.GetType().Name != "SsSprite") return;
			for (var t = go.transform; t != null; t = t.parent)
				if (Cloner.Copies.TryGetValue(t.gameObject, out original) && loadedPrefabs.TryGetValue(original, out original))
					{ c.GetType().GetField("PlayCount").SetValue(c, 1); return; }
		}

		// whether the game's method that called Resources.Load(path) passes the result on to Object.Instantiate at once:
		// its IL after the call holds only a cast, constants, locals, fields and value-type calls before the Instantiate
		// call. The runtime does not tell which call it is: the call with the path as its literal, else every call
		// whose path is made must pass it on.
		internal static bool InstantiatedAtOnce(string path)
		{
			foreach (var frame in new System.Diagnostics.StackTrace(false).GetFrames() ?? new System.Diagnostics.StackFrame[0])
			{
				var m = frame.GetMethod();
				if (m == null || m.DeclaringType == null || m.DeclaringType.Assembly == typeof(Placeholder).Assembly) continue;
				if (m.DeclaringType.Assembly.GetName().Name != "Assembly-CSharp") return false;
				var il = m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
				var made = new List<int>();
				string literal = null;
				foreach (var ins in Instructions(m, il))
				{
					var op = ins.Value.Key;
					if (op == OpCodes.Ldstr) { literal = m.Module.ResolveString(ins.Value.Value); continue; }
					if (op != OpCodes.Call && op != OpCodes.Callvirt) continue;
					var callee = Callee(m, ins.Value.Value);
					if (callee != null && callee.Name == "GetTypeFromHandle") continue;
					if (callee != null && callee.DeclaringType == typeof(Resources) && callee.Name == "Load")
					{
						if (literal == path) return InstantiateFollows(m, il, ins.Key);
						if (literal == null) made.Add(ins.Key);
					}
					literal = null;
				}
				return made.Count > 0 && made.All(at => InstantiateFollows(m, il, at));
			}
			return false;
		}
		static MethodBase Callee(MethodBase m, int token)
		{
			try { return m.Module.ResolveMethod(token, m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null, m.IsGenericMethod ? m.GetGenericArguments() : null); }
			catch (Exception) { return null; }
		}
		static bool InstantiateFollows(MethodBase m, byte[] il, int at)
		{
			int steps = 0;
			foreach (var ins in Instructions(m, il))
			{
				if (ins.Key <= at) continue;	// up to the call of Resources.Load itself
				if (++steps > 12) return false;
				var op = ins.Value.Key;
				if (op == OpCodes.Call || op == OpCodes.Callvirt || op == OpCodes.Newobj)
				{
					var callee = Callee(m, ins.Value.Value);
					if (callee == null) return false;
					if (callee.Name == "Instantiate" && callee.DeclaringType == typeof(Object)) return true;
					// a value for Instantiate's other arguments (new Vector3(...), Quaternion.identity, an object's transform.position and rotation)
					if (!callee.DeclaringType.IsValueType && !(callee.DeclaringType.Assembly == typeof(Transform).Assembly && callee.Name.StartsWith("get_"))) return false;
					continue;
				}
				if (op == OpCodes.Nop || op == OpCodes.Castclass || op == OpCodes.Isinst || op.Name.StartsWith("ldc.") || op.Name.StartsWith("ldloc")
					|| op.Name.StartsWith("ldarg") || op == OpCodes.Ldfld || op == OpCodes.Ldsfld || op == OpCodes.Ldflda || op == OpCodes.Ldsflda)
					continue;
				return false;
			}
			return false;
		}

		// a method's instructions: offset, opcode and its operand (tokens, constants)
		static IEnumerable<KeyValuePair<int, KeyValuePair<OpCode, int>>> Instructions(MethodBase m, byte[] il)
		{
			if (opCodes == null)
				opCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);
			for (int i = 0; i < il.Length;)
			{
				int start = i;
				short v = il[i] == 0xFE && i + 1 < il.Length ? (short)(0xFE00 | il[++i]) : il[i];
				i++;
				OpCode op;
				if (!opCodes.TryGetValue(v, out op)) yield break;
				int operand = 0;
				switch (op.OperandType)
				{
					case OperandType.InlineNone: break;
					case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: operand = (sbyte)il[i]; i += 1; break;
					case OperandType.InlineVar: i += 2; break;
					case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
					case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
					default: operand = BitConverter.ToInt32(il, i); i += 4; break;
				}
				yield return new KeyValuePair<int, KeyValuePair<OpCode, int>>(start, new KeyValuePair<OpCode, int>(op, operand));
			}
		}

		// a blank object of the class (none: a part with no class of its own), its parts filled, then awoken
		// (children: more blank children it stands with)
		public static GameObject Create(string name, Type type, params string[] children)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			go.placeholder = true;
			if (type == null) partsOnly.Add(go, go);
			if (type != null)	// null: a prefab of parts only, no class of its own
			{
				ownClass.Add(go, type);
				OtherPage(go.AddComponent(type), name);
				NamedChildren(go.transform, type);
				foreach (var part in ChildParts(type))
				{
					var child = BlankChild(go.transform, part.Name);
					Fill(child.gameObject.AddComponent(part));
					NamedChildren(child, part);
				}
			}
			foreach (var child in children) BlankChild(go.transform, child);
			if (type == null) foreach (var child in LoaderNames()) if (!go.transform.children.Any(c => c.name == child)) BlankChild(go.transform, child);
			go.SetActive(true);
			return go;
		}

		// a screen named ...Other (UIProfileOther, UICommentOther) is its class's page of another player's: its
		// public page enum field holds the enum's OTHER_ member, as that prefab sets it; then it is filled as any
		static void OtherPage(Component c, string name)
		{
			if (name.StartsWith("UI") && name.EndsWith("Other"))
				foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType.IsEnum))
				{
					string other = Enum.GetNames(f.FieldType).FirstOrDefault(n => n.StartsWith("OTHER_"));
					if (other != null) f.SetValue(c, Enum.Parse(f.FieldType, other));
				}
			Fill(c);
		}

		// a prefab of parts only stands with the children that the game's method loading it compares names
		// with (child.name == "DungeonParts"): the strings that method compares for equality
		static IEnumerable<string> LoaderNames()
		{
			foreach (var frame in new System.Diagnostics.StackTrace().GetFrames() ?? new System.Diagnostics.StackFrame[0])
			{
				var m = frame.GetMethod();
				if (m == null || m.Module.Assembly.GetName().Name != "Assembly-CSharp" || m.DeclaringType == null
					|| m.DeclaringType.Name == "GUIManager" || m.DeclaringType.Name == "BlankPrefab") continue;
				var ins = Instructions(m).ToList();
				var names = new List<string>();
				for (int i = 0; i + 1 < ins.Count; i++)
				{
					if (ins[i].Key != OpCodes.Ldstr || ins[i + 1].Key != OpCodes.Call) continue;
					MethodBase next;
					try { next = m.Module.ResolveMethod(ins[i + 1].Value); } catch (ArgumentException) { continue; }
					string s = m.Module.ResolveString(ins[i].Value);
					if (next.Name == "op_Equality" && next.DeclaringType == typeof(string) && s.Length > 0 && s.All(ch => char.IsLetterOrDigit(ch) || ch == '_') && !names.Contains(s)) names.Add(s);
				}
				return names;
			}
			return new string[0];
		}

		// a message that must have a receiver, sent to a placeholder that none of its parts takes: the prefab's part that took it is
		// the one game class whose method of that name is private (reached only by name) and takes no value
		// or the one sent; it is added blank
		static readonly Dictionary<string, Type> receivers = new Dictionary<string, Type>();
		internal static bool Receiver(GameObject go, string method, object value)
		{
			Type type;
			string key = method + "(" + (value == null ? "" : value.GetType().Name);
			if (!receivers.TryGetValue(key, out type))
			{
				var found = AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Assembly-CSharp")
					.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
					.Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && IsPart(t)
						&& t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(m => m.Name == method && m.IsPrivate && Takes(m.GetParameters(), value)))
					.ToList();
				receivers[key] = type = found.Count == 1 ? found[0] : null;
			}
			return type != null && Blank(go, type) != null;
		}
		static bool Takes(ParameterInfo[] ps, object value)
		{
			return ps.Length == 0 || (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value));
		}

		// the blank component that a placeholder answers a look-up with (null where none may stand)
		// (on a prefab of parts only, or on a class's own part object (GUIGachaWeb.goWebHeader), the part looked up is the
		// prefab's own, its object fields its own children as a class's are)
		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, GameObject> partsOnly = new System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, GameObject>();
		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Component, Component> blankRows = new System.Runtime.CompilerServices.ConditionalWeakTable<Component, Component>();
		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, List<Component>> madeBlanks = new System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, List<Component>>();
		internal static Component Blank(GameObject go, Type type)
		{
			if (!IsPart(type) || AddedByName(type) || OtherView(go, type)) return null;
			type = CallerCast(type) ?? type;
			if (CastsItself(type) || type.Name == "iTween") return null;		// a tween is added by code while it runs, never a prefab's part (GUIListPartsFriend.DeleteButton waits for none)
			type = RowClass(go, type);
			// a part whose Awake takes its holder from its parent (GUIScrollPopUpBtn's GUISelectPanel) is no part of a child that another
			// class's InitChild names (GUISLPanelGameRanking's ScrollPopUpBtn, a GUISelectPanelBSUD's): that prefab holds none there
			var up = go.transform.parent; var holder = up == null ? null : Holder(type);
			if (holder != null && !up.gameObject.Live().Any(holder.IsInstanceOfType) && up.gameObject.Live().Any(x => x != null && ChildNames(x.GetType()).Contains(go.name))) return null;
			// (one of several classes that the caller looks up in turn: the one the screen runs, on a child; Screened)
			var screened = Screened(type);
			if (screened == false) return null;
			if (screened == true && go.transform.parent == null)
			{
				var held = go.GetComponentsInChildren(type, true).FirstOrDefault();
				if (held != null) return held;
				go = BlankChild(go.transform, type.Name).gameObject;
			}
			// a blank part that the game's code destroyed (GUITutorialQuestEnd with no script: Destroy(this)) is gone, as in Unity
			List<Component> made;
			if (madeBlanks.TryGetValue(go, out made) && made.Any(x => x.GetType() == type && !Object.Alive(x))) return null;
			// a class-less blank standing alone (a template from a part's field that the code instantiated,
			// helpBaseListPart(Clone)) holds the class looked up as its prefab's own: object references too
			bool own = go.transform.parent == null && go.Live().All(x => x is Transform);
			// a list row holds one row part: a blank one of a sibling row class, made for an earlier look-up
			// (MonsterData's GUIListPartMonster on an album icon), gives way to the row part asked for now (GUIListPartMonsterA)
			if (IsRow(type))
				foreach (var other in go.Live().Where(x => blankRows.TryGetValue(x, out _) && !x.GetType().IsAssignableFrom(type) && !type.IsAssignableFrom(x.GetType())).ToList())
					{ Object.DestroyImmediate(other); made?.Remove(other); }
			// and its parts of its base classes, made for earlier look-ups (the template's GUICollider that
			// GUISelectPanelParts.GetSelectCollider sizes; GUIListPartsFriendBase with its row data set, then
			// GUIListPartsFriendApproval by a message only it takes), are the same one part of the prefab: the new one
			// holds their values, and a base that is no row gives way to it
			var bases = !IsRow(type) && !IsPanel(type) ? new List<Component>() : go.Live().Where(o => o.GetType() != type && o.GetType().IsAssignableFrom(type) && o.GetType().Assembly == type.Assembly).ToList();
			var c = EngineHost.CreateComponent(go, type);
			madeBlanks.GetOrCreateValue(go).Add(c);
			// a list's row template (the panel's selectParts, whose collider GetSelectCollider takes) has the touch area of a row's
			// art, whose size the list's layout reads for its rows' pitch (selectCollider.height + verticalMargin): a blank one is a
			// 64-unit square, so that the rows copied from it stand apart on the screen and each takes its own taps; so is a list's
			// row made without it (the help rows, GUIListPartsNewsDialog's NewsList), not a row in a row (HELPTOPIC_TEXT) nor a copy of a
			// blank that a scene's root manager keeps (MonsterManager.monsterIcon, whose copies it parks at the screen's centre in front of all)
			GameObject original;
			Func<Transform, bool> row = t => t != null && t.gameObject.Live().Any(x => IsRow(x.GetType()));
			bool parked = Cloner.Copies.TryGetValue(go, out original) && original.transform.parent != null && original.transform.parent.parent == null;
			if (c is BoxCollider box && (row(go.transform) && !row(go.transform.parent) && !parked || GameFrames().Any(m => m.Name == "GetSelectCollider")))
				box.size = new Vector3(64f, 64f, 1f);
			PlayOnce(go, c);
			if (IsRow(type)) blankRows.Add(c, c);
			foreach (var old in bases)
			{
				for (var t = old.GetType(); t != null && t.Assembly == type.Assembly; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(old) != null && !f.IsInitOnly) f.SetValue(c, f.GetValue(old));
				if (!IsRow(old.GetType())) { Object.DestroyImmediate(old); made?.Remove(old); }
			}
			GameObject root;
			Fill(c, own || !InDialog(go.transform) || partsOnly.TryGetValue(go, out root));
			NamedChildren(go.transform, type);
			if (c is Behaviour b && go.activeInHierarchy) EngineHost.ActivateTree(go.transform, true);
			// a part of a copy that the code instantiated active (a list row copied from its template, then put under a hidden
			// list: GUISelectPanelStageFriend's rows, the album reward rows) woke at that copy, as Unity's Instantiate wakes
			// the copy's parts: its own part looked up now awakes at once
			else if (c is Behaviour r && go.activeSelf && Cloner.Copies.TryGetValue(go, out root)) EngineHost.Activate(r);
			return c;
		}

		// a prefab made for a view class of its own (GUIViewNews) holds no other view of its kind (a class beside it under a
		// common base below GUIScreen: GUIViewHelpList, both GUICommonMultiView): GUIScreenOptionTop.OpenDialog looks that up
		// on each popup it loads, and Unity answers null where the prefab holds none; GUIScreen alone in common is no kind
		// (GUIViewStageParty's own GUIScreenListViewLR, that its party list's SetParentListView reads)
		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, Type> ownClass = new System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, Type>();
		static bool OtherView(GameObject go, Type type)
		{
			Type own;
			if (!ownClass.TryGetValue(go, out own) || own.IsAssignableFrom(type) || type.IsAssignableFrom(own)) return false;
			var common = own.BaseType;
			while (common != null && !common.IsAssignableFrom(type)) common = common.BaseType;
			if (common?.Name == "GUIScreen") return false;
			for (var t = common; t != null && t.Assembly == own.Assembly; t = t.BaseType) if (t.BaseType?.Name == "GUIBase") return true;
			return false;
		}

		// a blank object that the calling method looks up several part classes on in turn (GUIScreenAnimation.InitAnime:
		// CSAnimation_ChoShinka, _Shinka, _Kyouka, _Gatcha; it runs the first one found) holds the one whose own code names
		// the screen being shown (CSAnimation_Gatcha names UIGatchaAnimation and UIGatchaRareAnimation): true for it, false for
		// the others, which it does not hold; null where the caller looks up no such set or no one class names the screen.
		// The part stands on a child of the object (that child made here), as its code tells its end to transform.parent.parent,
		// the screen that the caller puts the object under
		static readonly Dictionary<KeyValuePair<MethodBase, string>, KeyValuePair<List<Type>, Type>> screenedParts = new Dictionary<KeyValuePair<MethodBase, string>, KeyValuePair<List<Type>, Type>>();
		static bool? Screened(Type type)
		{
			var caller = GameFrames().FirstOrDefault() as MethodInfo;
			var shown = EngineHost.FindType("GUIMain")?.GetMethod("GetGUIScreenName", BindingFlags.Public | BindingFlags.Static);
			string screen = shown == null ? null : shown.Invoke(null, null) as string;
			if (caller == null || string.IsNullOrEmpty(screen)) return null;
			var key = new KeyValuePair<MethodBase, string>(caller, screen);
			KeyValuePair<List<Type>, Type> set;
			if (!screenedParts.TryGetValue(key, out set))
			{
				var looked = Instructions(caller).Select(x => Callee(caller, x)).OfType<MethodInfo>()
					.Where(m => m.IsGenericMethod && m.Name == "GetComponentInChildren").Select(m => m.GetGenericArguments()[0]).Where(t => IsPart(t)).Distinct().ToList();
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				var naming = looked.Count < 2 ? new List<Type>() : looked.Where(t => t.GetMethods(all).Concat(t.GetNestedTypes(BindingFlags.NonPublic).SelectMany(n => n.GetMethods(all)))
					.SelectMany(Strings).Contains(screen)).ToList();
				screenedParts[key] = set = new KeyValuePair<List<Type>, Type>(looked, naming.Count == 1 ? naming[0] : null);
			}
			if (set.Value == null || !set.Key.Contains(type)) return null;
			return set.Value == type;
		}

		// a row of a list looked up by its base class (GUISelectPanelParts.AddBuidPart's GetComponent<GUIListPart>) is
		// the one subclass that the list's own class uses on its rows (the class on the row's parent or the game's caller:
		// GUISelectPanelStageFriend's GetComponent<GUIListPartsStageFriend>, GUISelectPanelMonsterParty's
		// (GUIListPartsMonsterParty) casts, GUISelectPanelFriend's GUIListPartsFriendBase)
		static readonly Dictionary<KeyValuePair<Type, Type>, Type> rowClass = new Dictionary<KeyValuePair<Type, Type>, Type>();
		static Type RowClass(GameObject go, Type type)
		{
			if (type.Name != "GUIListPart" && type.Name != "GUIListPartLR") return type;
			var parent = go.transform.parentTransform;
			var lists = (parent == null ? new Type[0] : parent.owner.components.Where(c => c != null).Select(c => c.GetType()))
				.Concat((new System.Diagnostics.StackTrace(false).GetFrames() ?? new System.Diagnostics.StackFrame[0]).Select(f => f.GetMethod()?.DeclaringType))
				.Where(t => t != null && t.Assembly == type.Assembly);
			foreach (var list in lists)
			{
				var key = new KeyValuePair<Type, Type>(list, type);
				Type row;
				if (!rowClass.TryGetValue(key, out row))
				{
					var used = new HashSet<Type>();
					foreach (var m in list.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						foreach (var ins in Instructions(m))
						{
							try
							{
								if (ins.Key == OpCodes.Castclass || ins.Key == OpCodes.Isinst) used.Add(m.Module.ResolveType(ins.Value));
								else if ((ins.Key == OpCodes.Call || ins.Key == OpCodes.Callvirt) && Callee(m, ins.Value) is MethodInfo g && g.IsGenericMethod)
									foreach (var a in g.GetGenericArguments()) used.Add(a);
							}
							catch (ArgumentException) { }
						}
					var subs = used.Where(t => t != type && type.IsAssignableFrom(t) && !t.IsAbstract).ToList();
					rowClass[key] = row = subs.Count == 1 ? subs[0] : null;
				}
				if (row != null) return row;
			}
			return type;
		}

		// a class whose own code casts itself to one of its subclasses ((GUISelectPanelPartsLR)this in
		// GUISelectPanelLR.GetUsePitch) is a prefab's part only as that subclass: a look-up of it on a blank finds
		// none (its callers check: GUICommonMultiViewLR.ShowGUI)
		static readonly Dictionary<Type, bool> castsItself = new Dictionary<Type, bool>();
		static bool CastsItself(Type type)
		{
			bool casts;
			if (castsItself.TryGetValue(type, out casts)) return casts;
			foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				var ins = Instructions(m, m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0]).ToList();
				for (int i = 0; i + 1 < ins.Count && !casts; i++)
				{
					if (ins[i].Value.Key != OpCodes.Ldarg_0 || ins[i + 1].Value.Key != OpCodes.Castclass) continue;
					try { Type sub = m.Module.ResolveType(ins[i + 1].Value.Value); casts = sub != type && type.IsAssignableFrom(sub); } catch (ArgumentException) { }
				}
				if (casts) break;
			}
			return castsItself[type] = casts;
		}

		// within a dialog (its parts' object references stay empty there; a screen's parts hold theirs: UIWorldTopNavi.Mascot)
		static bool InDialog(Transform t)
		{
			for (; t != null; t = t.parentTransform)
				foreach (var c in t.owner.components)
					for (var ct = c.GetType(); ct != null; ct = ct.BaseType)
						if (ct.Name == "CommonDialog") return true;
			return false;
		}

		// each blank child stands at a place of its own (right of the screen), so that a tap on it hits it alone
		// (72 units apart: a blank row's touch area is 64 wide)
		static int blankChildren;
		internal static Transform BlankChild(Transform parent, string name)
		{
			var child = new GameObject(name) { placeholder = true };
			child.transform.parent = parent;
			// (under a part scaled to 0, a dialog zooming in from nothing, its place is set in the part's own space)
			var at = new Vector3(1000f + 72f * blankChildren++, 0f, parent.position.z);
			if (parent.lossyScale.x == 0f) child.transform.localPosition = new Vector3(at.x, 0f, 0f);
			else child.transform.position = at;
			child.transform.localScale = Vector3.one;	// a prefab's child has its own scale
			return child.transform;
		}

		// how many placeholders stand above this one; parts are filled and children named only a few levels deep
		static int Depth(Transform t)
		{
			int d = 0;
			for (var p = t.parentTransform; p != null && p.owner.placeholder; p = p.parentTransform) d++;
			return d;
		}

		// a blank asset of the class, marked as one (IsBlank: a blank atlas holds each sprite asked for)
		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Object, Object> blankAssets = new System.Runtime.CompilerServices.ConditionalWeakTable<Object, Object>();
		static object BlankAsset(Type t)
		{
			var asset = (Object)Activator.CreateInstance(t);
			blankAssets.Add(asset, asset);
			return asset;
		}
		public static bool IsBlank(Object asset) { Object o; return asset != null && blankAssets.TryGetValue(asset, out o); }

		// objects: GameObject and Transform fields too (not for a part made to answer a look-up: there they
		// are references to other objects, which a prefab may leave empty)
		static void Fill(Component c, bool objects = true)
		{
			// a library part's serialized asset left empty (exSprite's atlas) is a blank asset: a prefab's part holds its own
			// (at any depth: no child is made)
			for (var t = c.GetType(); t != null && t.Assembly != typeof(Component).Assembly && t.Assembly.GetName().Name != "Assembly-CSharp"; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && typeof(ScriptableObject).IsAssignableFrom(f.FieldType)
						&& !f.FieldType.IsAbstract && f.GetValue(c) == null)
						f.SetValue(c, BlankAsset(f.FieldType));
			if (Depth(c.transform) >= DEPTH) return;
			bool copy = LaterCopy(c.GetType());
			for (var t = c.GetType(); t != null && t.Assembly.GetName().Name == "Assembly-CSharp"; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || f.IsInitOnly) continue;
					// an array of parts the class makes with its length (new GameObject[8]): each empty slot a blank child
					var arr = f.GetValue(c) as Array;
					// (and a prefab's array of objects or values that the code reads holds one element at least)
					var et0 = f.FieldType.IsArray ? f.FieldType.GetElementType() : null;
					bool slots = et0 == typeof(GameObject) || et0 == typeof(Transform) || (et0 != null && et0.IsValueType);
					if (arr != null && slots && ArrayLength(f, Math.Max(1, arr.Length)) > arr.Length)
					{
						var longer = Array.CreateInstance(et0, ArrayLength(f, Math.Max(1, arr.Length)));
						Array.Copy(arr, longer, arr.Length);
						f.SetValue(c, arr = longer);
					}
					if (arr != null && (f.FieldType == typeof(GameObject[]) || f.FieldType == typeof(Transform[])))
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) == null)
							{
								var slot = BlankChild(c.transform, f.Name + i);
								arr.SetValue(f.FieldType == typeof(GameObject[]) ? (object)slot.gameObject : slot, i);
							}
					// (as is each empty slot of an array of parts the class makes with its length: ChangePartyWindow.PartyStatusList)
					if (arr != null && et0 != null && IsPart(et0))
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) == null)
							{
								var part = BlankChild(c.transform, f.Name + i).gameObject.AddComponent(et0);
								Fill(part, objects);
								arr.SetValue(part, i);
							}
					// a prefab's materials in an array the class makes with its length (GameBattle2.skillMonsterMaterial): blank ones
					if (arr != null && et0 == typeof(Material))
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) == null) arr.SetValue(new Material(), i);
					// and its array of serializable records holds each one, as Unity's reader leaves none empty (GameBattle2.bossAwakeSpUnitMatArray)
					if (arr != null && et0 != null && et0.IsClass && et0.IsSerializable && et0.Assembly.GetName().Name == "Assembly-CSharp" && et0.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) == null) arr.SetValue(Activator.CreateInstance(et0, true), i);
					var ft = f.FieldType;
					// a prefab's own material or library asset (GUIScreenEvolveSSAnimation.baseBg1, GameBattle2.skillHikariMaterial, GUIScreenMonsterShakeSSAnimation.particleMaterial, _ssDatabase): a blank one
					if ((ft == typeof(Material) || typeof(ScriptableObject).IsAssignableFrom(ft) && !ft.IsAbstract && ft.Assembly != t.Assembly)
						&& f.GetValue(c) == null) { f.SetValue(c, ft == typeof(Material) ? new Material() : BlankAsset(ft)); continue; }
					// a serialized list of parts holds the one blank element its code reads at [0] (GUICommonMultiView.multilistViewObject)
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && (f.GetValue(c) == null || ((System.Collections.IList)f.GetValue(c)).Count == 0))
					{
						var et = ft.GetGenericArguments()[0];
						if (et != typeof(GameObject) && !IsPart(et)) continue;
						var list = (System.Collections.IList)Activator.CreateInstance(ft);
						// (as many as the highest index that the game stores in the field its class reads it at: GUITripleTab.goTabList[startTabId])
						for (int n = ListLength(f), i = 0; i < n; i++)
						{
							string tab = et == typeof(GameObject) ? TabName(c, i) : null;
							var element = BlankChild(c.transform, tab ?? (n > 1 ? f.Name + i : f.Name));
							if (tab != null) TabButton(c, element.gameObject);
							list.Add(et == typeof(GameObject) ? (object)element.gameObject : element.gameObject.AddComponent(et));
						}
						f.SetValue(c, list);
						continue;
					}
					// records that the code looks up by a name it passes: one per such name (Records)
					if (ft.IsArray && ft.GetArrayRank() == 1 && (arr == null || arr.Length == 0) && Records(c.transform, f) is Array records) { f.SetValue(c, records); continue; }
					// a serialized sequence of plain data, which the code steps through from [0] (GUIScreenLoginBonus.FuncList): one blank element
					var data = ft.IsArray && ft.GetArrayRank() == 1 && (arr == null || arr.Length == 0) ? PlainData(ft.GetElementType()) : null;
					if (data != null)
					{
						var a = Array.CreateInstance(ft.GetElementType(), 1);
						a.SetValue(data, 0);
						f.SetValue(c, a);
						continue;
					}
					// a [Serializable] group of the prefab's part objects or parts (UIMultiPlayCreateRoomDialog.button): its empty ones blank children
					if (objects && ft.IsClass && ft.IsSerializable && ft.Assembly == c.GetType().Assembly && !typeof(Object).IsAssignableFrom(ft) && !ft.IsArray
						&& ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					{
						object group = f.GetValue(c) ?? Activator.CreateInstance(ft, true);
						foreach (var g in ft.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(g => (g.FieldType == typeof(GameObject) || IsPart(g.FieldType)) && g.GetValue(group) == null))
						{
							var member = BlankChild(c.transform, g.Name).gameObject;
							g.SetValue(group, g.FieldType == typeof(GameObject) ? (object)member : member.AddComponent(g.FieldType));
						}
						f.SetValue(c, group);
						continue;
					}
					if (f.GetValue(c) != null) continue;
					if (Ungiven(c, f)) continue;
					// a scene's or prefab's asset (GameBattle2._ssDatabase) is a blank asset of its class
					if (typeof(ScriptableObject).IsAssignableFrom(ft) && !ft.IsAbstract) { f.SetValue(c, BlankAsset(ft)); continue; }
					// a serialized array is never null after a prefab is read: an empty one
					if (ft.IsArray && ft.GetArrayRank() == 1) { f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
					// a field of the game's class of a part above (gb2MultiPlayQuestScore.ScriptGameBattle2: the battle whose result window
					// it is) is that part, as the scene wires it
					if (typeof(MonoBehaviour).IsAssignableFrom(ft) && ft.Assembly == t.Assembly && PartAbove(c.transform, ft) is Component owner) { f.SetValue(c, owner); continue; }
					if (ft == typeof(GameObject) || ft == typeof(Transform) ? !objects : !IsPart(ft) && !(copy && IsPart(ft, anyInstance: true)) || CastsItself(ft)) continue;
					// an object field named after the class of an object above (GUIGachaWebHeader.goGuiGachaWeb) is that object
					if (ft == typeof(GameObject) && Above(c.transform, f.Name) is GameObject above) { f.SetValue(c, above); continue; }
					var child = BlankChild(HeldAlone(t, f) ? BlankChild(c.transform, f.Name + "Holder") : c.transform, f.Name);
					child.gameObject.SetActive(false);
					if (ft == typeof(GameObject)) { f.SetValue(c, child.gameObject); if (objects) partsOnly.Add(child.gameObject, child.gameObject); }
					else if (ft == typeof(Transform)) f.SetValue(c, child);
					else
					{
						// (a list panel lays its rows out around its own place and reads its view's rectangle at the view's place,
						// GUISelectPanel.SetParentListView: it stands at its parent's place, not off the screen)
						for (var b = ft; b != null; b = b.BaseType) if (b.Name == "GUISelectPanel") child.localPosition = Vector3.zero;
						var part = child.gameObject.AddComponent(ft);
						Fill(part, objects);
						f.SetValue(c, part);
					}
					child.gameObject.SetActive(true);
				}
		}

		// a part's object field whose part the code uses only together with the parts the screen gives it (a list panel's
		// scroll bar, GUISelectPanelPartsLR._scrollBar: its Update reads parent, which only SetParentListView sets): where no
		// class above the part calls such a setter (UIMonsterTop's party panel), its prefab holds none; the field stays empty
		static readonly Dictionary<KeyValuePair<Type, FieldInfo>, List<List<MethodBase>>> giftSets = new Dictionary<KeyValuePair<Type, FieldInfo>, List<List<MethodBase>>>();
		static bool Ungiven(Component c, FieldInfo f)
		{
			if (f.FieldType != typeof(GameObject)) return false;
			List<List<MethodBase>> sets;
			var key = new KeyValuePair<Type, FieldInfo>(c.GetType(), f);
			if (!giftSets.TryGetValue(key, out sets)) giftSets[key] = sets = GiftSets(c.GetType(), f);
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (var gifts in sets)
			{
				// the classes of the objects above (and their coroutines and lambdas) never call a setter
				bool called = false;
				for (var p = c.transform.parentTransform; p != null && !called; p = p.parentTransform)
					foreach (var above in p.owner.components.Where(x => x != null).Select(x => x.GetType()))
						for (var t = above; t != null && t.Assembly.GetName().Name == "Assembly-CSharp" && !called; t = t.BaseType)
							called = t.GetMethods(all).Concat(t.GetNestedTypes(BindingFlags.NonPublic).SelectMany(n => n.GetMethods(all)))
								.Any(x => x.GetMethodBody() != null && Instructions(x).Any(y => gifts.Contains(Callee(x, y))));
				if (!called) return true;
			}
			return false;
		}

		// per method that reads a part taken from the field and given parts: the setters of those given parts
		static List<List<MethodBase>> GiftSets(Type type, FieldInfo f)
		{
			var sets = new List<List<MethodBase>>();
			var types = new List<Type>();
			for (var t = type; t != null && t.Assembly.GetName().Name == "Assembly-CSharp"; t = t.BaseType) types.Add(t);
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			var methods = types.SelectMany(t => t.GetMethods(all).Cast<MethodBase>()).ToList();
			var code = methods.ToDictionary(m => m, m => Instructions(m).ToList());
			Func<KeyValuePair<OpCode, int>, MethodBase, FieldInfo> field = (x, m) =>
			{
				if (x.Key != OpCodes.Ldfld && x.Key != OpCodes.Stfld) return null;
				try { return m.Module.ResolveField(x.Value); } catch (ArgumentException) { return null; }
			};
			// the parts the code takes from the field (scrollBarPart = _scrollBar.GetComponent<exSpriteBorder>())
			var taken = new HashSet<FieldInfo>();
			foreach (var m in methods)
				for (int i = 0; i < code[m].Count; i++)
					if (code[m][i].Key == OpCodes.Ldfld && field(code[m][i], m) == f)
						for (int j = i + 1; j < Math.Min(i + 4, code[m].Count - 1); j++)
							if (Callee(m as MethodInfo, code[m][j])?.Name == "GetComponent" && field(code[m][j + 1], m) is FieldInfo q && code[m][j + 1].Key == OpCodes.Stfld) taken.Add(q);
			if (taken.Count == 0) return sets;
			// given: a non-serialized part field, not one taken from the field, that only public non-virtual methods set (SetParentListView, SetParentListView2)
			Func<FieldInfo, List<MethodBase>> setters = g => methods.Where(m => code[m].Any(x => x.Key == OpCodes.Stfld && field(x, m) == g)).ToList();
			Func<FieldInfo, bool> given = g => !taken.Contains(g) && !g.IsPublic && !g.IsDefined(typeof(SerializeField), true) && typeof(Component).IsAssignableFrom(g.FieldType)
				&& setters(g).Count > 0 && setters(g).All(m => m.IsPublic && !m.IsVirtual);
			foreach (var m in methods)
			{
				var read = code[m].Where(x => x.Key == OpCodes.Ldfld).Select(x => field(x, m)).Where(x => x != null).Distinct().ToList();
				if (!read.Any(taken.Contains)) continue;
				var gifts = read.Where(given).SelectMany(setters).Distinct().ToList();
				if (gifts.Count > 0) sets.Add(gifts);
			}
			return sets;
		}

		// the object above t holding a part whose class is the field's name without its "go" (any case)
		static Component PartAbove(Transform t, Type type)
		{
			for (var up = t.parent; up != null; up = up.parent)
				if (up.gameObject.GetComponent(type) is Component part) return part;
			return null;
		}

		static GameObject Above(Transform t, string field)
		{
			if (!field.StartsWith("go") || field.Length < 5) return null;
			string name = field.Substring(2);
			for (var p = t.parentTransform; p != null; p = p.parentTransform)
				if (p.owner.Live().Any(x => x != null && string.Equals(x.GetType().Name, name, StringComparison.OrdinalIgnoreCase))) return p.owner;
			return null;
		}

		// a placeholder whose children the game's code walks (foreach over its transform) holds the children
		// that the walking method looks for (the names it compares a child's name with), once: a name it matches by a part
		// (name.Contains("Unit"), StartsWith) stands as a row of such children (Unit0..Unit7); each new child
		// carries the walked placeholder's own list-row part (a GUIListPart), as the template row under a prefab
		// named after its row class does (PresentBox/GUIListPartsPresentBoxDialog's PresentList)
		const int ROW = 8;
		static readonly HashSet<KeyValuePair<Transform, MethodBase>> walked = new HashSet<KeyValuePair<Transform, MethodBase>>();
		internal static void Walked(Transform t)
		{
			if (Depth(t) >= DEPTH) return;
			var frames = GameFrames().ToList();
			var method = frames?.FirstOrDefault() as MethodInfo;
			// a method that walks down a whole tree (calling itself on each child) looks for its names anywhere in it: none is
			// added, but at the walk's top a name it looks for that stands nowhere in the tree names the blank child that a
			// part's field of that name holds (the globe that GUITutorialWorldSelect.SetWorldObject finds as "Earth" is
			// WorldSelectMain's earthObj)
			if (method != null && Calls(method, method) && frames.Skip(1).FirstOrDefault() != method && walked.Add(new KeyValuePair<Transform, MethodBase>(t, method)))
				NameFieldChildren(t, method);
			if (method == null || Calls(method, method) || !walked.Add(new KeyValuePair<Transform, MethodBase>(t, method))) return;
			var parts = t.owner.GetComponents<Component>().Select(c => c?.GetType()).Where(c => c != null && IsPart(c) && IsRow(c)).ToList();
			foreach (var name in Names(method).Concat(Prefixes(method, frames.Skip(1).FirstOrDefault() as MethodInfo)))
			{
				var names = name.Value ? Enumerable.Range(0, ROW).Select(i => name.Key + i) : new[] { name.Key };
				foreach (var n in names)
				{
					if (t.children.Any(c => c.name == n)) continue;
					var child = BlankChild(t, n);
					child.gameObject.SetActive(false);
					// (with the children its row class's InitChild compares, as the template row holds them: GUIListPartsNewsDialog's title)
					foreach (var type in parts) { Fill(child.gameObject.AddComponent(type)); NamedChildren(child, type); }
					child.gameObject.SetActive(true);
				}
			}
		}

		static void NameFieldChildren(Transform top, MethodInfo method)
		{
			var tree = new List<Transform>();
			for (int i = -1; i < tree.Count; i++) tree.AddRange(i < 0 ? new[] { top } : tree[i].children.ToArray());
			var ins = Instructions(method).ToList();
			for (int i = 0; i < ins.Count; i++)
			{
				if (ins[i].Key != OpCodes.Ldstr || !ins.Skip(i + 1).Take(3).Select(x => Callee(method, x)).Any(x => x != null && x.DeclaringType == typeof(string) && x.Name == "op_Equality")) continue;
				string name = method.Module.ResolveString(ins[i].Value);
				if (tree.Any(c => c.name == name)) continue;
				var held = tree.FirstOrDefault(c => c.parent != null && c.name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0
					&& c.parent.gameObject.GetComponents<Component>().Any(p => p != null && p.GetType().GetField(c.name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(p) as GameObject == c.gameObject));
				if (held != null) held.name = name;
			}
		}

		// a walking method that compares a child's name with a name it is given (string.CompareTo(targetname)) looks for
		// the names its caller builds from a prefix and a number ("FloorName" + id in GUIPartsEndless_DungeonList):
		// each such prefix stands as a row of children (FloorName0..FloorName7)
		static IEnumerable<KeyValuePair<string, bool>> Prefixes(MethodInfo method, MethodInfo caller)
		{
			if (caller == null || !method.GetParameters().Any(p => p.ParameterType == typeof(string))) yield break;
			var ins = Instructions(caller).ToList();
			for (int i = 0; i < ins.Count; i++)
			{
				if (ins[i].Key != OpCodes.Ldstr) continue;
				if (ins.Skip(i + 1).Take(4).Select(x => Callee(caller, x)).Any(x => x != null && x.DeclaringType == typeof(string) && x.Name == "Concat")) yield return new KeyValuePair<string, bool>(caller.Module.ResolveString(ins[i].Value), true);
			}
		}

		static bool Calls(MethodInfo m, MethodBase target)
		{
			var il = m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
			for (int i = 0; i + 5 <= il.Length; i++)
				if (il[i] == 0x28 || il[i] == 0x6F)
				{
					try { if (m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)) == target) return true; } catch { }
				}
			return false;
		}

		// a list panel looked up by its own class (GUIScreenMultiView's GetComponent<GUISelectPanelMonster>) after a blank of
		// its base was made for an earlier look-up (GUIScreenProfileMonster's GetComponent<GUISelectPanelParts>().SetParentListView)
		// is the same one panel of the prefab: the new one holds the base's values (its parent list view), the base gives way
		static bool IsPanel(Type t)
		{
			for (t = t.BaseType; t != null; t = t.BaseType) if (t.Name == "GUISelectPanelParts") return true;
			return false;
		}

		static bool IsRow(Type t)
		{
			for (; t != null; t = t.BaseType) if (t.Name == "GUIListPart" || t.Name == "GUIListPartLR") return true;
			return false;
		}

		// the names a method compares a name with (ldstr followed at once by a call of string's ==, Equals,
		// Contains or StartsWith), each with whether it is matched by a part (Contains, StartsWith)
		static IEnumerable<KeyValuePair<string, bool>> Names(MethodInfo m)
		{
			var found = new Dictionary<string, bool>();
			var il = m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
			for (int i = 0; i + 10 <= il.Length; i++)
			{
				if (il[i] != 0x72 || (il[i + 5] != 0x6F && il[i + 5] != 0x28)) continue;
				string lit;
				MethodBase called;
				try { lit = m.Module.ResolveString(BitConverter.ToInt32(il, i + 1)); called = m.Module.ResolveMethod(BitConverter.ToInt32(il, i + 6)); }
				catch { continue; }
				if (called.DeclaringType != typeof(string) || lit.Length == 0 || lit.IndexOfAny(new[] { ' ', '/', '\n', ':', '(' }) >= 0) continue;
				bool part = called.Name == "Contains" || called.Name == "StartsWith";
				if (part || called.Name == "op_Equality" || called.Name == "Equals") found[lit] = part || (found.ContainsKey(lit) && found[lit]);
			}
			return found;
		}

		// a blank element of a serializable class whose fields are plain values only (strings, numbers, colors),
		// its strings empty as Unity reads them; null for any other class
		static object PlainData(Type t)
		{
			if (!t.IsClass || t == typeof(string) || !t.IsSerializable || t.Assembly.GetName().Name != "Assembly-CSharp") return null;
			var fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (fields.Any(f => !(f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(Color) || f.FieldType == typeof(Vector2) || f.FieldType == typeof(Vector3))))
				return null;
			var o = Activator.CreateInstance(t);
			foreach (var f in fields) if (f.FieldType == typeof(string) && f.GetValue(o) == null) f.SetValue(o, "");
			return o;
		}

		// blank children named as the strings that the class's InitChild and Awake methods hold (names, without spaces)
		static void NamedChildren(Transform parent, Type type)
		{
			if (Depth(parent) >= DEPTH) return;
			foreach (var name in ChildNames(type))
				if (!parent.children.Any(c => c.name == name)) BlankChild(parent, name);
			// the objects of its prefab that the class finds by name in the scene (GameObject.Find("LogWindow")
			// in GUIScreenFriend.ShowGUI), where no such object is live
			// (an object of its own in the scene, even found from a dialog: its parts hold their object references,
			// as GUIScreenPanelMission's UIWorldTop and its UIWorldTopNavi.Mascot)
			foreach (var name in FoundNames(type))
				if (!parent.children.Any(c => c.name == name) && GameObject.Find(name) == null) { var found = BlankChild(parent, name).gameObject; partsOnly.Add(found, found); }
			// and under a named child, the names that the code compares among that child's own children
			foreach (var nest in NestedNames(type))
				foreach (var child in parent.children.Where(c => c.name == nest.Key).ToList())
					foreach (var name in nest.Value)
						if (!child.children.Any(c => c.name == name)) BlankChild(child, name);
		}

		// names compared among a named child's children (foreach (Transform item in child) { if (item.name == "B") }
		// inside if (child.name == "A"), or a loop over a part field's children): read from InitChild and Awake as
		// A -> B, from the local a name is read from, the local a foreach over a Transform fills and the local or
		// field that Transform came from (a part field stands as the child of its name)
		static readonly Dictionary<Type, Dictionary<string, List<string>>> nestedNames = new Dictionary<Type, Dictionary<string, List<string>>>();
		static Dictionary<string, List<string>> NestedNames(Type type)
		{
			Dictionary<string, List<string>> nested;
			if (nestedNames.TryGetValue(type, out nested)) return nested;
			nested = new Dictionary<string, List<string>>();
			for (var t = type; t != null && t.Assembly.GetName().Name == "Assembly-CSharp"; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != "InitChild" && m.Name != "Awake") continue;
					var ins = Instructions(m).ToList();
					var names = new Dictionary<int, List<string>>();		// local -> names compared with its name
					var enumOf = new Dictionary<int, string>();				// enumerator local -> the Transform it runs over ("#local" or a field's name)
					var parentOf = new Dictionary<int, string>();			// item local -> the Transform it is a child of
					for (int i = 1; i + 1 < ins.Count; i++)
					{
						var callee = Callee(m, ins[i]);
						if (callee == null) continue;
						int from = Local(ins[i - 1], false), to = Local(ins[i + 1], true);
						if (callee.Name == "get_name" && from >= 0 && ins[i + 1].Key == OpCodes.Ldstr)
						{
							if (!names.ContainsKey(from)) names[from] = new List<string>();
							names[from].Add(m.Module.ResolveString(ins[i + 1].Value));
						}
						else if (callee.Name == "GetEnumerator" && callee.DeclaringType == typeof(Transform) && to >= 0)
						{
							if (from >= 0) enumOf[to] = "#" + from;
							else if (ins[i - 1].Key == OpCodes.Ldfld) enumOf[to] = Field(m, ins[i - 1]);
							else if (i >= 2 && Callee(m, ins[i - 1])?.Name == "get_transform" && ins[i - 2].Key == OpCodes.Ldfld) enumOf[to] = Field(m, ins[i - 2]);
						}
						else if (callee.Name == "get_Current" && from >= 0 && enumOf.ContainsKey(from) && enumOf[from] != null && i + 2 < ins.Count && Local(ins[i + 2], true) >= 0)
							parentOf[Local(ins[i + 2], true)] = enumOf[from];
					}
					foreach (var item in parentOf)
					{
						List<string> outers;
						if (!names.ContainsKey(item.Key)) continue;
						if (!item.Value.StartsWith("#")) outers = new List<string> { item.Value };
						else if (!names.TryGetValue(int.Parse(item.Value.Substring(1)), out outers)) continue;
						foreach (var outer in outers)
						{
							if (!nested.ContainsKey(outer)) nested[outer] = new List<string>();
							nested[outer].AddRange(names[item.Key].Where(n => !nested[outer].Contains(n)));
						}
					}
				}
			return nestedNames[type] = nested;
		}

		// a part field whose object the class shows and hides by its parent (GUIColosseumLeagueSelectListPart.profFont:
		// profFont.gameObject.transform.parent.gameObject.SetActive): in its prefab it sits in a holder of its own, so its
		// blank stands under a blank holder (not directly under the part, which the code would hide with it)
		static readonly Dictionary<FieldInfo, bool> heldAlone = new Dictionary<FieldInfo, bool>();
		static bool HeldAlone(Type type, FieldInfo f)
		{
			bool held;
			if (heldAlone.TryGetValue(f, out held)) return held;
			foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				var ins = Instructions(m).ToList();
				for (int i = 0; i + 3 < ins.Count && !held; i++)
					held = ins[i].Key == OpCodes.Ldfld && Field(m, ins[i]) == f.Name && Callee(m, ins[i + 1])?.Name == "get_gameObject"
						&& Callee(m, ins[i + 2])?.Name == "get_transform" && Callee(m, ins[i + 3])?.Name == "get_parent";
				if (held) break;
			}
			return heldAlone[f] = held;
		}

		// the name of the field an ldfld instruction reads
		static string Field(MethodInfo m, KeyValuePair<OpCode, int> ins)
		{
			try { return m.Module.ResolveField(ins.Value).Name; } catch (ArgumentException) { return null; }
		}

		// the method a call instruction calls (null for other instructions)
		static MethodBase Callee(MethodInfo m, KeyValuePair<OpCode, int> ins)
		{
			if (ins.Key != OpCodes.Call && ins.Key != OpCodes.Callvirt) return null;
			try { return m.Module.ResolveMethod(ins.Value); } catch (ArgumentException) { return null; }
		}

		// the local an ldloc (store: stloc) instruction reads (writes), or -1
		static int Local(KeyValuePair<OpCode, int> ins, bool store)
		{
			var op = ins.Key;
			if (op == (store ? OpCodes.Stloc_0 : OpCodes.Ldloc_0)) return 0;
			if (op == (store ? OpCodes.Stloc_1 : OpCodes.Ldloc_1)) return 1;
			if (op == (store ? OpCodes.Stloc_2 : OpCodes.Ldloc_2)) return 2;
			if (op == (store ? OpCodes.Stloc_3 : OpCodes.Ldloc_3)) return 3;
			if (op == (store ? OpCodes.Stloc_S : OpCodes.Ldloc_S)) return ins.Value & 0xFF;
			return -1;
		}

		static readonly Dictionary<Type, List<string>> childNames = new Dictionary<Type, List<string>>();
		static Dictionary<short, OpCode> opCodes;

		static List<string> ChildNames(Type type)
		{
			List<string> names;
			if (childNames.TryGetValue(type, out names)) return names;
			names = new List<string>();
			for (var t = type; t != null && t.Assembly.GetName().Name == "Assembly-CSharp"; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == "InitChild" || m.Name == "Awake")
						// (a name ending in _ is a prefix the code reads a number after, FriendConfirmDialog's rarity_N: rarity_0)
						foreach (var s in Strings(m).Select(x => x.EndsWith("_") ? x + "0" : x).Concat(Numbered(m)))
							if (s.Length > 0 && s.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '-') && !names.Contains(s)) names.Add(s);
			return childNames[type] = names;
		}

		// a prefix that the code compares with the start of a child's name (name.Substring(0, 9) == "set_party") and
		// reads the number after: as many children numbered from 1 as the records the class's Awake makes for them
		// (new GUIViewEndlessPartySetParty[3] in GUIViewEndlessPartySet: set_party1..set_party3)
		static IEnumerable<string> Numbered(MethodInfo m)
		{
			var ins = Instructions(m).ToList();
			for (int i = 1; i + 1 < ins.Count; i++)
			{
				var before = Callee(m, ins[i - 1]);
				var after = Callee(m, ins[i + 1]);
				if (ins[i].Key != OpCodes.Ldstr || before?.Name != "Substring" || after?.Name != "op_Equality") continue;
				var awake = m.DeclaringType.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				var made = awake == null ? new List<KeyValuePair<OpCode, int>>() : Instructions(awake).ToList();
				var ldc = new[] { OpCodes.Ldc_I4_1, OpCodes.Ldc_I4_2, OpCodes.Ldc_I4_3, OpCodes.Ldc_I4_4, OpCodes.Ldc_I4_5, OpCodes.Ldc_I4_6, OpCodes.Ldc_I4_7, OpCodes.Ldc_I4_8 };
				int count = made.Where((x, k) => k + 1 < made.Count && made[k + 1].Key == OpCodes.Newarr).Select(x => Array.IndexOf(ldc, x.Key) + 1).FirstOrDefault(n => n > 0);
				string prefix = m.Module.ResolveString(ins[i].Value);
				for (int n = 1; n <= Math.Max(count, 1); n++) yield return prefix + n;
			}
		}

		// the names (letters, digits, _) that the class's methods pass straight to GameObject.Find
		static readonly Dictionary<Type, List<string>> foundNames = new Dictionary<Type, List<string>>();
		static List<string> FoundNames(Type type)
		{
			List<string> names;
			if (foundNames.TryGetValue(type, out names)) return names;
			names = new List<string>();
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			// (and its coroutines': CSAnimation_Gatcha.animateThree's EggHakaiMatRef)
			foreach (var m in type.GetMethods(all).Concat(type.GetNestedTypes(BindingFlags.NonPublic).SelectMany(n => n.GetMethods(all))))
			{
				var ins = Instructions(m).ToList();
				for (int i = 0; i + 1 < ins.Count; i++)
				{
					var callee = ins[i].Key == OpCodes.Ldstr ? Callee(m, ins[i + 1]) : null;
					if (callee == null || callee.DeclaringType != typeof(GameObject) || callee.Name != "Find") continue;
					string s = m.Module.ResolveString(ins[i].Value);
					if (s.Length > 0 && s.All(ch => char.IsLetterOrDigit(ch) || ch == '_') && !names.Contains(s)) names.Add(s);
				}
			}
			return foundNames[type] = names;
		}

		// the string literals (ldstr) of a method's IL
		static IEnumerable<string> Strings(MethodInfo m)
		{
			var il = m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
			foreach (var ins in Instructions(m, il))
				if (ins.Value.Key == OpCodes.Ldstr) yield return m.Module.ResolveString(ins.Value.Value);
		}

		// the prefab's own parts under a class that no look-up can answer (each keeps its instance statically): the
		// classes whose Awake finds their screen as transform.parent.GetComponent<type>() (a screen's bottom bar)
		static readonly Dictionary<Type, List<Type>> childParts = new Dictionary<Type, List<Type>>();
		static List<Type> ChildParts(Type type)
		{
			List<Type> parts;
			if (childParts.TryGetValue(type, out parts)) return parts;
			parts = new List<Type>();
			foreach (var t in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Assembly-CSharp")
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } }))
			{
				// (and a prefab's button whose statics the screen reads where it shows (GUIScreenMonsterList.ShowGUI reads
				// GUISortBehaviourButton's choice): the button stands under the screen)
				if (t != type && IsButton(t) && ReadsStaticOf(type, t)) { parts.Add(t); continue; }
				if (t == type || !typeof(MonoBehaviour).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericTypeDefinition || IsPart(t, false)) continue;
				var awake = t.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (awake == null) continue;
				var ins = Instructions(awake).ToList();
				for (int i = 1; i < ins.Count; i++)
				{
					var callee = Callee(awake, ins[i]);
					if (callee != null && callee.Name == "GetComponent" && callee.IsGenericMethod && callee.GetGenericArguments()[0] == type
						&& Callee(awake, ins[i - 1])?.Name == "get_parent")
					{
						parts.Add(t);
						break;
					}
				}
			}
			return childParts[type] = parts;
		}

		// the class that a part's Awake finds its holder as (transform.parent.gameObject.GetComponent<T>())
		static Type Holder(Type t)
		{
			var awake = t.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			var ins = awake == null ? new List<KeyValuePair<OpCode, int>>() : Instructions(awake).ToList();
			for (int i = 2; i < ins.Count; i++)
				if (Callee(awake, ins[i]) is MethodInfo c && c.Name == "GetComponent" && c.IsGenericMethod && Callee(awake, ins[i - 1])?.Name == "get_gameObject" && Callee(awake, ins[i - 2])?.Name == "get_parent")
					return c.GetGenericArguments()[0];
			return null;
		}

		static bool IsButton(Type t)
		{
			if (t.IsAbstract || t.IsGenericTypeDefinition) return false;
			for (var b = t.BaseType; b != null; b = b.BaseType) if (b.Name == "GUICollider") return true;
			return false;
		}

		// whether the screen's own ShowGUI reads a static field of t
		static bool ReadsStaticOf(Type screen, Type t)
		{
			var show = screen.GetMethod("ShowGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (show == null) return false;
			foreach (var ins in Instructions(show))
			{
				if (ins.Key != OpCodes.Ldsfld) continue;
				try { if (show.Module.ResolveField(ins.Value).DeclaringType == t) return true; } catch (ArgumentException) { }
			}
			return false;
		}

		// a blank tab of a tab bar (a part that sends its tab to a method its owner names in its MethodToInvoke): the
		// name that method compares the tab's name with at the tab's place, as the prefab names its tabs
		// (GUIViewColosseumLeagueHistorySelect.ActionTab: "tab1" the attack tab, any other the defence tab)
		static string TabName(Component tabs, int i)
		{
			var invoke = tabs.GetType().GetField("MethodToInvoke");
			var owner = tabs.transform.parent == null ? null : tabs.transform.parent.gameObject.Live().FirstOrDefault(o => o.GetType().Assembly == tabs.GetType().Assembly);
			if (invoke == null || owner == null) return null;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			string method = null;
			foreach (var m in owner.GetType().GetMethods(all))
			{
				var ins = Instructions(m).ToList();
				for (int k = 0; k + 1 < ins.Count && method == null; k++)
					if (ins[k].Key == OpCodes.Ldstr && ins[k + 1].Key == OpCodes.Stfld && Field(m, ins[k + 1].Value) == invoke) method = m.Module.ResolveString(ins[k].Value);
			}
			Func<MethodInfo, List<string>> compared = m => { var code = Instructions(m).ToList(); return Enumerable.Range(0, Math.Max(0, code.Count - 1))
				.Where(k => code[k].Key == OpCodes.Ldstr && Callee(m, code[k + 1].Value)?.Name == "op_Equality").Select(k => m.Module.ResolveString(code[k].Value)).ToList(); };
			var takers = owner.GetType().GetMethods(all).Where(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(GameObject) && (method != null ? m.Name == method : compared(m).Count > 1)).ToList();
			if (takers.Count != 1) return null;
			// (where the owner's code names no such method, GUIScreenFriend.ActionTab, the prefab names its one method that takes a
			// tab and compares its name, and the tab bar calls it on the owner)
			if (method == null && i == 0)
			{
				invoke.SetValue(tabs, takers[0].Name);
				tabs.GetType().GetField("CallBackClass")?.SetValue(tabs, owner.gameObject);
			}
			var names = compared(takers[0]);
			return i < names.Count ? names[i] : null;
		}
		// and each is a button of the bar (GUITripleTab.DisableCollider reads its GUICollider) that sends the bar its method
		// taking the button (SelectTab(GUICollider)), as the prefab wires its tabs
		static void TabButton(Component bar, GameObject tab)
		{
			Func<Type, bool> button = t => { for (; t != null; t = t.BaseType) if (t.Name == "GUICollider") return true; return false; };
			var select = bar.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(m => m.GetParameters().Length == 1 && button(m.GetParameters()[0].ParameterType));
			if (select == null) return;
			var part = tab.AddComponent(select.GetParameters()[0].ParameterType);
			part.GetType().GetField("CallBackClass")?.SetValue(part, bar.gameObject);
			part.GetType().GetField("MethodToInvoke")?.SetValue(part, select.Name);
		}
		static FieldInfo Field(MethodBase m, int token) { try { return m.Module.ResolveField(token); } catch (ArgumentException) { return null; } }

		// a method's instructions without their offsets
		static IEnumerable<KeyValuePair<OpCode, int>> Instructions(MethodBase m)
		{
			return Instructions(m, m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0]).Select(x => x.Value);
		}

		// the length a prefab gives a serialized array: at least one past the highest constant index
		// that the class's code reads it at (field[8] -> 9)
		static int ArrayLength(FieldInfo field, int length)
		{
			var ldc = new[] { OpCodes.Ldc_I4_0, OpCodes.Ldc_I4_1, OpCodes.Ldc_I4_2, OpCodes.Ldc_I4_3, OpCodes.Ldc_I4_4, OpCodes.Ldc_I4_5, OpCodes.Ldc_I4_6, OpCodes.Ldc_I4_7, OpCodes.Ldc_I4_8 };
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			var type = field.DeclaringType;
			foreach (var m in type.GetMethods(all).Concat(type.GetNestedTypes(BindingFlags.NonPublic).SelectMany(n => n.GetMethods(all))))
			{
				var ins = Instructions(m).ToList();
				for (int i = 0; i + 2 < ins.Count; i++)
				{
					if (ins[i].Key != OpCodes.Ldfld) continue;
					FieldInfo read;
					try { read = m.Module.ResolveField(ins[i].Value); } catch (ArgumentException) { continue; }
					if (read != field) continue;
					var k = ins[i + 1];
					int index = Array.IndexOf(ldc, k.Key);
					if (index < 0 && (k.Key == OpCodes.Ldc_I4_S || k.Key == OpCodes.Ldc_I4)) index = k.Value;
					if (index >= 0 && (ins[i + 2].Key == OpCodes.Ldelem_Ref || ins[i + 2].Key == OpCodes.Stelem_Ref)) length = Math.Max(length, index + 1);
					// (read at an enum's value kept in a field, GameBattle2.comOrBossStageNames[(int)stageInfoRight]: one per value of the enum)
					FieldInfo at = null;
					if (k.Key == OpCodes.Ldarg_0 && i + 3 < ins.Count && ins[i + 2].Key == OpCodes.Ldfld && ins[i + 3].Key == OpCodes.Ldelem_Ref)
						try { at = m.Module.ResolveField(ins[i + 2].Value); } catch (ArgumentException) { }
					if (at != null && at.FieldType.IsEnum) length = Math.Max(length, Enum.GetValues(at.FieldType).Cast<object>().Max(v => Convert.ToInt32(v)) + 1);
				}
			}
			return length;
		}

		// a list field read at the index of an int field of its class (ldfld list; ldarg.0; ldfld index; callvirt get_Item):
		// one more than the highest constant that the game's code stores in that field (ldc.i4 N; stfld index), else 1
		static readonly Dictionary<FieldInfo, int> listLengths = new Dictionary<FieldInfo, int>();
		static int ListLength(FieldInfo field)
		{
			int n;
			if (listLengths.TryGetValue(field, out n)) return n;
			n = 1;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			Func<MethodInfo, KeyValuePair<OpCode, int>, FieldInfo> fieldOf = (m, i) => { try { return i.Key == OpCodes.Ldfld || i.Key == OpCodes.Stfld ? m.Module.ResolveField(i.Value) : null; } catch (ArgumentException) { return null; } };
			var index = new List<FieldInfo>();
			foreach (var m in field.DeclaringType.GetMethods(all))
			{
				var ins = Instructions(m).ToList();
				for (int k = 0; k + 3 < ins.Count; k++)
					if (fieldOf(m, ins[k]) == field && ins[k + 1].Key == OpCodes.Ldarg_0 && fieldOf(m, ins[k + 2]) is FieldInfo g && g.FieldType == typeof(int)
						&& Callee(m, ins[k + 3])?.Name == "get_Item")
						index.Add(g);
			}
			if (index.Count > 0)
				foreach (var t in field.Module.GetTypes())
					foreach (var m in t.GetMethods(all))
					{
						var ins = Instructions(m).ToList();
						for (int k = 0; k + 1 < ins.Count; k++)
						{
							if (ins[k + 1].Key != OpCodes.Stfld || !index.Contains(fieldOf(m, ins[k + 1]))) continue;
							var ld = ins[k].Key;
							if (ld.Value >= OpCodes.Ldc_I4_0.Value && ld.Value <= OpCodes.Ldc_I4_8.Value) n = Math.Max(n, ld.Value - OpCodes.Ldc_I4_0.Value + 1);
							else if (ld == OpCodes.Ldc_I4_S || ld == OpCodes.Ldc_I4) n = Math.Max(n, ins[k].Value + 1);
						}
					}
			return listLengths[field] = n;
		}

		// a prefab's array of records (a serializable class of the game with a name and an object) that the
		// class looks up by name: one record per name literal that its code passes to the look-up (or to a
		// method that calls it), its objects blank children and its numbers -1 (unset)
		static Array Records(Transform parent, FieldInfo field)
		{
			var rt = field.FieldType.GetElementType();
			const BindingFlags inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (!rt.IsClass || !rt.IsSerializable || rt.Assembly.GetName().Name != "Assembly-CSharp" || typeof(Object).IsAssignableFrom(rt)) return null;
			var strings = rt.GetFields(inst).Where(x => x.FieldType == typeof(string)).ToList();
			if (strings.Count == 0 || !rt.GetFields(inst).Any(x => x.FieldType == typeof(GameObject))) return null;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			var methods = field.DeclaringType.GetMethods(all).ToList();
			Func<MethodInfo, int, MethodBase> target = (m, token) => { try { return m.Module.ResolveMethod(token); } catch (ArgumentException) { return null; } };
			// the look-ups: methods reading a record's name, then the methods that call them
			var lookups = new HashSet<MethodBase>(methods.Where(m => Instructions(m).Any(i => i.Key == OpCodes.Ldfld && strings.Any(s => { try { return m.Module.ResolveField(i.Value) == s; } catch (ArgumentException) { return false; } }))));
			for (bool more = true; more;)
			{
				more = false;
				foreach (var m in methods)
					if (!lookups.Contains(m) && Instructions(m).Any(i => (i.Key == OpCodes.Call || i.Key == OpCodes.Callvirt) && lookups.Contains(target(m, i.Value)))) { lookups.Add(m); more = true; }
			}
			var names = new List<string>();
			foreach (var m in methods)
			{
				var ins = Instructions(m).ToList();
				for (int i = 0; i < ins.Count; i++)
				{
					if (ins[i].Key != OpCodes.Ldstr) continue;
					var call = ins.Skip(i + 1).FirstOrDefault(x => x.Key == OpCodes.Call || x.Key == OpCodes.Callvirt);
					string name = m.Module.ResolveString(ins[i].Value);
					if (call.Key != null && lookups.Contains(target(m, call.Value)) && !names.Contains(name)) names.Add(name);
				}
			}
			if (names.Count == 0) return null;
			var records = Array.CreateInstance(rt, names.Count);
			for (int n = 0; n < names.Count; n++)
			{
				var r = Activator.CreateInstance(rt);
				foreach (var x in rt.GetFields(inst))
					if (x.FieldType == typeof(string)) x.SetValue(r, names[n]);
					else if (x.FieldType == typeof(int)) x.SetValue(r, -1);
					else if (x.FieldType == typeof(GameObject)) x.SetValue(r, BlankChild(parent, field.Name + n).gameObject);
				records.SetValue(r, n);
			}
			return records;
		}

		// a part that the game's code adds by its name (GUIMain adds GUITutorialStageSelect to the tutorial's "UIStageSelect")
		// is none of a prefab's: where the code has not added it (a stage select past the tutorial) it is not there
		static HashSet<string> addedByName;
		static bool AddedByName(Type t)
		{
			if (addedByName == null)
			{
				addedByName = new HashSet<string>();
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				foreach (var type in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Assembly-CSharp")
					.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } }))
					foreach (var m in type.GetMethods(all).Where(m => m.GetMethodBody() != null))
					{
						string last = null;
						foreach (var ins in Instructions(m))
							if (ins.Key == OpCodes.Ldstr) last = m.Module.ResolveString(ins.Value);
							else if (last != null && Callee(m, ins) is MethodInfo c && c.Name == "AddComponent" && c.DeclaringType == typeof(GameObject)
								&& c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType == typeof(string)) { addedByName.Add(last); last = null; }
					}
			}
			return addedByName.Contains(t.Name);
		}

		// a concrete component class that is not a one-of-a-kind manager (one holding its own instance statically, that instance there)
		static bool IsPart(Type t, bool whileNoInstance = true, bool anyInstance = false)
		{
			if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour)
				|| t == typeof(MonoBehaviour) || t == typeof(Transform))
				return false;
			if (t == typeof(Camera)) return true;	// Camera.main names one camera among many: a prefab holds its own
			// (a view that keeps its own instance statically, GUIViewStageDungeon2.instance, is a part while none is there)
			foreach (var s in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy))
				if (s.FieldType == t && !anyInstance && (!whileNoInstance || !typeof(MonoBehaviour).IsAssignableFrom(t) || Instance(s) != null)) return false;
			foreach (var p in t.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy))
				if (p.PropertyType == t) return false;
			return true;
		}

		// a look-up of a class whose caller casts the part found to one of its subclasses (`_Panel as
		// GUISelectPaneleEndless_MainMenu` in GUIViewEndless_MainMenu.SetCommonUI) finds that subclass: the prefab holds it
		static readonly Dictionary<KeyValuePair<MethodBase, Type>, Type> callerCasts = new Dictionary<KeyValuePair<MethodBase, Type>, Type>();
		static Type CallerCast(Type type)
		{
			var caller = GameFrames().FirstOrDefault();
			if (caller == null) return null;
			var key = new KeyValuePair<MethodBase, Type>(caller, type);
			Type sub;
			if (callerCasts.TryGetValue(key, out sub)) return sub;
			var subs = new HashSet<Type>();
			foreach (var ins in Instructions(caller))
				if (ins.Key == OpCodes.Isinst || ins.Key == OpCodes.Castclass)
					try { var t = caller.Module.ResolveType(ins.Value); if (t != type && type.IsAssignableFrom(t) && !t.IsAbstract) subs.Add(t); } catch (ArgumentException) { }
			return callerCasts[key] = subs.Count == 1 ? subs.First() : null;
		}

		// the game's methods on the stack, innermost first
		static IEnumerable<MethodBase> GameFrames()
		{
			return (new System.Diagnostics.StackTrace(false).GetFrames() ?? new System.Diagnostics.StackFrame[0]).Select(f => f.GetMethod())
				.Where(m => m?.DeclaringType != null && m.DeclaringType.Assembly.GetName().Name == "Assembly-CSharp");
		}

		// the class of a class-less prefab loaded by its path (a dialog's view, "Stage/Dungeon/Endless/Dialog/History/View"):
		// the one part class whose own code loads two or more prefabs beside it (History/Parts, History/SelectListPanel)
		// and never names the prefab itself (GUIVIewEndlesDungeonHistory); none where no such one class is
		static Dictionary<Type, List<string>> paths;
		// a class-less dialog whose caller sets a dialog class's texts through its static setters before it opens it
		// (GUIScreenMonsterAlbumReward: CMDWindowAlert.SetAlertText, then ShowCommonDialog(null, "CMDAlbumReward1")), or its
		// static fields (GUIScreenColosseumLeagueTop: EndlessDialog.viewName, then "BattleColosseumRankingDialog"), is a prefab of that class
		public static Type CallerDialog(Type dialog)
		{
			var caller = GameFrames().FirstOrDefault(m => m.DeclaringType.Name != "GUIManager" && m.DeclaringType.Name != "GUIMain") as MethodInfo;
			if (caller == null) return null;
			var classes = Instructions(caller).Select(x => Callee(caller, x)).Where(m => m != null && m.IsStatic).Select(m => m.DeclaringType)
				.Concat(Instructions(caller).Where(x => x.Key == OpCodes.Stsfld).Select(x => Field(caller, x.Value)?.DeclaringType))
				.Where(t => t != null && dialog.IsAssignableFrom(t) && t != dialog && !t.IsAbstract).Distinct().ToList();
			return classes.Count == 1 ? classes[0] : null;
		}

		// a class-less part whose caller first sets the static fields of a part class named after it (the monster
		// information's evolution icon: GUIInfoEvolveMaterial.monsterData, then LoadCommonGUI("Info/EvolveMaterial"))
		// is a prefab of that class, which reads them in its own Start
		static Type StaticsGiven(string name)
		{
			var caller = GameFrames().FirstOrDefault(m => m.DeclaringType.Name != "GUIManager");
			if (caller == null) return null;
			var classes = Instructions(caller).Where(x => x.Key == OpCodes.Stsfld)
				.Select(x => { try { return caller.Module.ResolveField(x.Value).DeclaringType; } catch (ArgumentException) { return null; } })
				.Where(t => t != null && t.Name.EndsWith(name) && IsPart(t)).Distinct().ToList();
			return classes.Count == 1 ? classes[0] : null;
		}

		public static Type PrefabClass(string path)
		{
			int slash = path.LastIndexOf('/');
			if (slash <= 0) return null;
			string folder = path.Substring(0, slash + 1);
			Type given = StaticsGiven(path.Substring(slash + 1)) ?? KeptClass(path);
			if (given != null) return given;
			if (paths == null)
			{
				paths = new Dictionary<Type, List<string>>();
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				foreach (var t in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Assembly-CSharp")
					.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } }))
					if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
						paths[t] = t.GetMethods(all).SelectMany(Strings).Where(x => x.Contains("/")).Distinct().ToList();
			}
			var found = paths.Where(kv => !kv.Value.Contains(path) && kv.Value.Count(x => x.StartsWith(folder) && x.IndexOf('/', folder.Length) < 0) >= 2)
				.Select(kv => kv.Key).Where(t => IsPart(t)).ToList();
			found.RemoveAll(t => t.Name.StartsWith("GUIScreen"));	// a screen's own class (GUIScreenHelpTopicList, asked for as UIHelpTopicList) is no common part's
			// a view's class (a screen's) is only a prefab's named as a view (Stage/Dungeon/View, not the list panel that the
			// view loads beside it); of several, one that no other class looks up (GUIViewStageDungeon, an unused copy beside
			// GUIViewStageDungeon2) is none
			found.RemoveAll(t => IsView(t) && !path.Substring(slash + 1).Contains("View"));
			if (found.Count > 1) found.RemoveAll(t => !LookedUp().Contains(t));
			return found.Count == 1 ? found[0] : null;
		}

		static bool IsView(Type t)
		{
			for (; t != null; t = t.BaseType) if (t.Name == "GUIScreen") return true;
			return false;
		}

		// the classes that the game's code looks up on an object (GetComponent<T>) from another class, and those looked up
		// on the object that a field holds (GUIScreenStageCommon.PartySetDialog: GUIViewEndlessPartySet)
		static HashSet<Type> lookedUp;
		static readonly Dictionary<FieldInfo, HashSet<Type>> lookedUpOnField = new Dictionary<FieldInfo, HashSet<Type>>();
		static HashSet<Type> LookedUp()
		{
			if (lookedUp != null) return lookedUp;
			lookedUp = new HashSet<Type>();
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (var t in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Assembly-CSharp")
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } }))
				foreach (var m in t.GetMethods(all))
				{
					FieldInfo read = null;
					foreach (var ins in Instructions(m))
					{
						var callee = Callee(m, ins);
						if (callee != null && callee.IsGenericMethod && callee.Name.StartsWith("GetComponent"))
							foreach (var arg in callee.GetGenericArguments())
							{
								if (arg != t && arg != t.DeclaringType) lookedUp.Add(arg);
								if (read == null || callee.Name != "GetComponent") continue;
								if (!lookedUpOnField.ContainsKey(read)) lookedUpOnField[read] = new HashSet<Type>();
								lookedUpOnField[read].Add(arg);
							}
						read = ins.Key == OpCodes.Ldfld || ins.Key == OpCodes.Ldsfld ? Field(m, ins.Value) : null;
					}
				}
			return lookedUp;
		}

		// a class-less prefab that its caller keeps in a field (GUIScreenStageCommon.ShowPartySetDialog: PartySetDialog =
		// LoadCommonGUI("Stage/Endless/PartyView")) is of the one class that the code looks up on that field, where no
		// other class derives from it (not the base GUICommonMultiViewAppend that a caller handles several views by)
		static Type KeptClass(string path)
		{
			var caller = GameFrames().FirstOrDefault(m => m.DeclaringType.Name != "GUIManager");
			if (caller == null) return null;
			var ins = Instructions(caller).ToList();
			for (int i = 0; i < ins.Count; i++)
			{
				if (ins[i].Key != OpCodes.Ldstr || caller.Module.ResolveString(ins[i].Value) != path) continue;
				for (int j = i + 1; j < ins.Count && j < i + 8; j++)
				{
					if (ins[j].Key != OpCodes.Stfld && ins[j].Key != OpCodes.Stsfld) continue;
					var kept = Field(caller, ins[j].Value);
					HashSet<Type> found;
					LookedUp();
					if (kept == null || !lookedUpOnField.TryGetValue(kept, out found) || found.Count != 1) return null;
					var type = found.First();
					bool based = type.Assembly.GetTypes().Any(x => x != type && type.IsAssignableFrom(x));
					return !based && IsPart(type, false, true) ? type : null;
				}
				return null;
			}
			return null;
		}

		// a later copy of a one-of-a-kind that a screen's prefab holds (the endless screen's GUIEventFaceIndicator beside
		// the scene's GUIFaceIndicator.instance) holds its own one-of-a-kind parts too (its GUITitle)
		static bool LaterCopy(Type t)
		{
			foreach (var s in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy))
				if (s.FieldType != t && s.FieldType.IsAssignableFrom(t) && Instance(s) != null) return true;
			return false;
		}

		static Object Instance(FieldInfo s)
		{
			try { return s.GetValue(null) as Object; } catch (TypeInitializationException) { return null; }
		}
	}
}
