// Stand-in for ElleLia.Core.Input: the scene's input, enabled or disabled.

namespace ElleLia.Core.Input.Logic
{
    public interface IInputSceneManager
    {
        void DisableInput();
        void EnableInput();
    }

    public class InputSceneManager : IInputSceneManager
    {
        public bool InputEnabled { get; private set; } = true;

        public void DisableInput() => InputEnabled = false;
        public void EnableInput() => InputEnabled = true;
    }
}
