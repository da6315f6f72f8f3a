// Stand-in for ElleLia.VF.Combat: hits and the health they lower.
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Combat.Data;

namespace ElleLia.VF.Combat.Data
{
    public record HitArgs(IObjectContainer Instigator, float Damage);
}

namespace ElleLia.VF.Combat.Logic
{
    public interface ITarget
    {
        bool IsDead { get; }
        void Hit(HitArgs p_args, bool p_critical);
    }

    public class HealthObjectManager(IObjectContainer p_container, float p_health) : LogicManager<IObjectContainer>(p_container), ITarget
    {
        public float Health { get; private set; } = p_health;
        public bool IsDead => Health <= 0;

        public void Hit(HitArgs p_args, bool p_critical) => Health -= p_args.Damage;
    }
}
