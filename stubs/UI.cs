// Stand-in for ElleLia.Core.UI: panels made by their schemes, UI elements with named references.
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Presentation;
using UnityEngine;

namespace ElleLia.Core.UI.Data
{
    public class UiElement : MonoBehaviour
    {
        public Dictionary<string, Component> References { get; } = new();

        public T GetReference<T>(string p_name) where T : Component => (T)References[p_name];
    }
}

namespace ElleLia.Core.UI.Presentation
{
    public class PanelReferences : MonoBehaviour
    {
        public UiElement[] PanelElements { get; set; }
    }
}

namespace ElleLia.Core.UI.Logic
{
    public struct PanelControllerBaseData
    {
        public ISceneContainer SceneContainer;
        public PanelReferences PanelReferences;
    }

    public abstract class PanelController
    {
        protected PanelController(ref PanelControllerBaseData p_baseData)
        {
            SceneContainer = p_baseData.SceneContainer;
            PanelReferences = p_baseData.PanelReferences;
        }

        protected ISceneContainer SceneContainer { get; }
        protected PanelReferences PanelReferences { get; }

        public virtual void OnStart()
        {
        }

        public virtual void OnDispose()
        {
        }

        protected void ShowHidePanel(bool p_show, bool p_instant) => PanelReferences.gameObject.SetActive(p_show);
    }

    public abstract class PanelControllerSchemeSO : ScriptableObject
    {
        public abstract PanelController CreatePanelController(ref PanelControllerBaseData p_baseData);
    }
}
