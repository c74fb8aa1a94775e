using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host {
	// The scenes, built in code: every method named Build<Scene> builds the scene of that name. Objects
	// are named and tagged as the scripts look them up; art and sound are blank named placeholders.
	static partial class Scenes {
		public static void RegisterAll() {
			foreach (var m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				if (m.Name.StartsWith("Build") && m.GetParameters().Length == 0) {
					var build = m;
					Engine.RegisterScene(m.Name.Substring(5), () => build.Invoke(null, null));
				}
		}

		static readonly Type[] artTypes = { typeof(GUISkin), typeof(Texture), typeof(Texture2D), typeof(Font), typeof(AudioClip), typeof(Material) };

		// A blank named placeholder in every empty art or sound field.
		static void Placeholders(object component) {
			foreach (var f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(component) == null && artTypes.Contains(f.FieldType)) {
					var art = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
					art.name = f.Name;
					f.SetValue(component, art);
				}
		}

		static GameObject Obj(string name, string tag = null, GameObject parent = null) {
			var go = new GameObject(name);
			if (tag != null) go.tag = tag;
			if (parent != null) go.transform.parent = parent.transform;
			return go;
		}

		// A prefab: outside the scene, copied by Instantiate.
		static GameObject Template(string name, string tag = null, GameObject parent = null) {
			var go = Engine.NewTemplate(name);
			if (tag != null) go.tag = tag;
			if (parent != null) go.transform.parent = parent.transform;
			return go;
		}

		static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new() {
			var c = go.AddComponent<T>();
			Placeholders(c);
			set?.Invoke(c);
			return c;
		}

		static T[] Blank<T>(params string[] names) where T : UnityEngine.Object, new() {
			return names.Select(n => new T { name = n }).ToArray();
		}

		static Rect R(float x, float y, float w, float h) { return new Rect(x, y, w, h); }

		static void Title(string txt) { Add<LabelScreenTitle>(Obj("LabelScreenTitle"), t => { t.txt = txt; t.area = R(0.5f, 0.06f, 1, 0.1f); t.box = R(0.5f, 0.5f, 1, 1); }); }

		static void Back(string scene, Action<ButtonBack> set = null) {
			Add<ButtonBack>(Obj("ButtonBack"), b => {
				b.txt = "BACK";
				b.scene = scene;
				b.area = R(0.12f, 0.95f, 0.2f, 0.08f);
				b.box = R(0.5f, 0.5f, 1, 1);
				set?.Invoke(b);
			});
		}

		static void BuildPreload() {
			Add<LoadingPreload>(Obj("LoadingPreload"));
		}

		// GameVars with Credit and Stages. A scene's own copy shows the saved cash on its CreditDisplay,
		// then removes itself, as GameVars keeps only the first.
		static void SceneGameVars() {
			var gv = Obj("GameVars", "GameVars");
			Add<GameVars>(gv);
			Add<Credit>(gv);
			Add<Stages>(gv);
		}

		// The kept objects come with this scene, once.
		static void BuildLoadingApp() {
			SceneGameVars();
			var sounds = Obj("MenuSounds", "MenuSounds");
			Add<AudioSource>(sounds);
			Add<MenuSounds>(sounds);
			var music = Obj("Music", "Music");
			Add<AudioSource>(music);
			Add<Music>(music);
			Add<SceneFader>(Obj("SceneFader", "SceneFader"), f => f.area = R(0.5f, 0.5f, 1, 1));
			Add<AdMediation>(Obj("AdMediation", "AdMediation"));
			Add<PopupAd>(Obj("PopupAd", "PopupAd"));
			Add<Replay>(Obj("Replay", "Replay"));
			var cash = Obj("PopupBuyCashBox");
			Add<PopupCashBox>(cash, p => {
				p.title = "GET MORE CASH";
				p.cashIcons = Blank<Texture>("cash1", "cash2", "cash3", "cash4", "cash5");
			});
			Add<UnibillPurchase>(cash);
			Add<AudioSource>(cash);
			Add<TimeTracker>(Obj("TimeTracker"));
			Add<LoadApp>(Obj("LoadApp"));
		}
	}
}
