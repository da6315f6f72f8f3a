// Stand-in for ElleLia.VF.Tutorial.Notes: a note shown from its creation until destroyed.
using UnityEngine;

namespace ElleLia.VF.Tutorial.Notes.Logic
{
    public class TutorialNoteSO : ScriptableObject
    {
        public bool IsShown { get; internal set; }

        public void Destroy() => IsShown = false;
    }

    public interface ITutorialNotesSceneManager
    {
        void CreateNote(TutorialNoteSO p_note);
    }

    public class TutorialNotesSceneManager : ITutorialNotesSceneManager
    {
        public void CreateNote(TutorialNoteSO p_note) => p_note.IsShown = true;
    }
}
