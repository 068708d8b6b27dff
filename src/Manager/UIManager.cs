using System.Collections.Generic;
using Game.Core;
using Game.Main.View;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Manager
{
    /// <summary>
    /// The UI root that views hang under, and the UI hit test that keeps
    /// scene touches from passing through UI.
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        public Transform uiLayer;

        private List<RaycastResult> raycastResults = new List<RaycastResult>();

        public UIManager()
        {
            uiLayer = GameObject.Find("UI").transform;
        }

        public void AddView(BaseView view)
        {
        }

        public void CloseView(BaseView view)
        {
        }

        public void RemoveView(BaseView view)
        {
        }

        public bool IsPointerOverUI(Vector2 screenPos)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = screenPos;
            raycastResults.Clear();
            EventSystem.current.RaycastAll(data, raycastResults);
            return raycastResults.Count > 0;
        }
    }
}
