// Stand-in for ElleLia's saves: each savable object in a register of its own.
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Save.Logic;
using ElleLia.VF.Save.Logic;

namespace ElleLia.Core.Save.Logic
{
    public interface ISaveRegisterController
    {
        void SetValue<T>(uint p_id, T p_value, bool p_debug);
    }

    public interface ILoadRegisterController
    {
        T GetValue<T>(uint p_id, bool p_debug);
    }

    public interface ISaveProjectManager
    {
        event Action OnSuccessGameplayLoad;
    }

    public class SaveRegister : Dictionary<uint, object>, ISaveRegisterController, ILoadRegisterController
    {
        public void SetValue<T>(uint p_id, T p_value, bool p_debug) => this[p_id] = p_value;
        public T GetValue<T>(uint p_id, bool p_debug) => (T)this[p_id];
    }

    public class SaveProjectManager : ISaveProjectManager
    {
        private readonly Dictionary<string, SaveRegister> _registers = new();

        public event Action OnSuccessGameplayLoad;

        public void Save(params ISavableObjectManager[] p_objects)
        {
            foreach (ISavableObjectManager savable in p_objects.Where(p_savable => p_savable.CanSaveObject))
            {
                savable.Save(_registers[savable.SaveRegisterID] = new SaveRegister());
            }
        }

        public void Load(params ISavableObjectManager[] p_objects)
        {
            foreach (ISavableObjectManager savable in p_objects.Where(p_savable => _registers.ContainsKey(p_savable.SaveRegisterID)))
            {
                savable.Load(_registers[savable.SaveRegisterID]);
            }

            OnSuccessGameplayLoad?.Invoke();
        }
    }
}

namespace ElleLia.VF.Save.Logic
{
    public interface ISavableObjectManager
    {
        string SaveRegisterID { get; }
        bool CanSaveObject { get; }
        void Save(ISaveRegisterController p_register);
        void Load(ILoadRegisterController p_register);
    }
}
