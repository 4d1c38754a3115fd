// Stand-in for the QFramework UI kit (UIKit, ResKit, UIRoot, UIPanel): panels are built as their prefabs would be,
// one child object for each serialized Button, Text and RectTransform field, under a UIRoot scene object.
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace QFramework
{
	public enum UILevel
	{
		Common,
	}

	public interface IUIData
	{
	}

	public class UIPanelData : IUIData
	{
	}

	public class QMsg
	{
	}

	public abstract class UIElement : MonoBehaviour
	{
		public abstract string ComponentName { get; }

		protected abstract void OnBeforeDestroy();
	}

	public abstract class UIPanel : MonoBehaviour
	{
		protected IUIData mUIData;

		protected abstract void ClearUIComponents();

		/// <summary>No messages are sent to panels in this game.</summary>
		protected virtual void ProcessMsg(int eventId, QMsg msg)
		{
		}

		protected abstract void OnInit(IUIData uiData);

		protected abstract void OnOpen(IUIData uiData);

		protected abstract void OnShow();

		protected abstract void OnHide();

		protected abstract void OnClose();

		internal void Open(IUIData uiData, bool first)
		{
			gameObject.SetActive(true);
			if (first)
			{
				OnInit(uiData);
			}
			OnOpen(uiData);
			OnShow();
		}

		internal void Hide()
		{
			gameObject.SetActive(false);
			OnHide();
		}
	}

	public static class ResKit
	{
		internal static readonly Dictionary<string, Type> panels = new();

		/// <summary>Makes the caller's panel classes loadable by name.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Init()
		{
			foreach (var type in Assembly.GetCallingAssembly().GetTypes().Where(t => t.IsSubclassOf(typeof(UIPanel))))
			{
				panels[type.Name] = type;
			}
		}
	}

	public static class UIKit
	{
		/// <summary>Builds the panel the first time; a panel that exists is shown again.</summary>
		public static void OpenPanel(string panelName, UILevel level = UILevel.Common, IUIData uiData = null)
		{
			var panel = Panels().FirstOrDefault(p => p.name == panelName);
			if (panel != null)
			{
				panel.Open(uiData, false);
				return;
			}
			var panelObject = new GameObject(panelName, typeof(RectTransform));
			panelObject.transform.SetParent(UIRoot.Instance.transform, false);
			panel = (UIPanel)panelObject.AddComponent(ResKit.panels[panelName]);
			foreach (var field in panel.GetType().GetFields().Where(f => f.IsDefined(typeof(SerializeField))))
			{
				var child = new GameObject(field.Name, typeof(RectTransform));
				child.transform.SetParent(panelObject.transform, false);
				field.SetValue(panel, field.FieldType == typeof(RectTransform) ? child.transform : child.AddComponent(field.FieldType));
			}
			panel.Open(uiData, true);
		}

		public static void HidePanel<T>() where T : UIPanel
		{
			foreach (var panel in Panels().OfType<T>())
			{
				panel.Hide();
			}
		}

		public static void HideAllPanel()
		{
			foreach (var panel in Panels())
			{
				panel.Hide();
			}
		}

		static List<UIPanel> Panels()
		{
			var root = UIRoot.Instance.transform;
			return Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).GetComponent<UIPanel>()).ToList();
		}
	}

	/// <summary>An ordinary scene object made on demand, so a scene load takes its panels with it.</summary>
	public class UIRoot : MonoBehaviour
	{
		public Vector2 ReferenceResolution;
		public float MatchWidthOrHeight;

		public static UIRoot Instance => GameObject.Find("UIRoot")?.GetComponent<UIRoot>()
			?? new GameObject("UIRoot", typeof(RectTransform)).AddComponent<UIRoot>();

		public void SetResolution(int width, int height, float match)
		{
			ReferenceResolution = new Vector2(width, height);
			MatchWidthOrHeight = match;
		}
	}
}
