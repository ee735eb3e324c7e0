using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>Each scene in code, minimal: the objects and components the scripts find or are wired with.</summary>
	public static partial class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("Menu", Menu);
			Engine.RegisterScene("FreeFlight", FreeFlight);
			Engine.RegisterScene("FreeFlight1", FreeFlight);
			Engine.RegisterScene("FreeFlight2", FreeFlight);
		}

		public static GameObject Make(string name, Transform parent = null, params Type[] components)
		{
			GameObject o = new GameObject(name);
			if (parent != null) o.transform.parent = parent;
			foreach (Type t in components) o.AddComponent(t);
			return o;
		}

		/// <summary>Fills a script's unset public UI fields with child objects named after the fields.</summary>
		public static T Fill<T>(T script) where T : Component
		{
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null || f.GetValue(script).Equals(null)))
			{
				if (f.FieldType == typeof(GameObject)) f.SetValue(script, Make(f.Name, script.transform));
				else if (f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip)) f.SetValue(script, Asset(f.FieldType, f.Name));
				else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(GameObject).Assembly)
					f.SetValue(script, Make(f.Name, script.transform, f.FieldType).GetComponent(f.FieldType));
			}
			return script;
		}

		private static UnityEngine.Object Asset(Type type, string name)
		{
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}

		/// <summary>The main menu: its panels, the menu model "Player", the click sound and the consent panel.</summary>
		private static void Menu()
		{
			GameObject menu = Make("Menu", null, typeof(AudioSource), typeof(menuawake), typeof(Menu46));
			Menu46 script = menu.GetComponent<Menu46>();
			script.IASi6 = Make("IASi6", menu.transform, typeof(GUITexture));
			Fill(script);
			script.selectlevelPanel.SetActive(false);
			script.chooseUI.SetActive(false);
			Make("Player");
			Make("ClicButton", null, typeof(AudioSource));
			PersonalisationManager consent = Fill(Make("Personalisation", null, typeof(PersonalisationManager)).GetComponent<PersonalisationManager>());
			consent.toggleObj.SetActive(false);
			consent.toggleDisabledLabel.SetActive(false);
			consent.continueDeclineLabel.SetActive(false);
		}

		/// <summary>The flight scenes: the dialogs' canvas under one ManageDialog.</summary>
		private static void FreeFlight()
		{
			GameObject gui = Make("GUI", null, typeof(ManageDialog));
			ManageDialog dialogs = gui.GetComponent<ManageDialog>();
			dialogs.Canvas = Make("Canvas", gui.transform);
			dialogs.PauseUI = Make("PauseUI", dialogs.Canvas.transform);
			dialogs.WinUI = Make("WinUI", dialogs.Canvas.transform);
			dialogs.LostUI = Make("LostUI", dialogs.Canvas.transform);
			dialogs.LoadingMission = Make("LoadingMission", dialogs.Canvas.transform);
			dialogs.Canvas.SetActive(false);
		}
	}
}
