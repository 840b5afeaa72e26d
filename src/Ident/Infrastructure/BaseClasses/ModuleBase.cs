using Unity;
using Unity.Lifetime;

namespace Ident.Infrastructure.BaseClasses
{
    /// <summary>
    /// Base class of the modules, which register their services in the container
    /// </summary>
    public abstract class ModuleBase
    {
        private readonly IUnityContainer container;

        protected ModuleBase(IUnityContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// Registers the implementation of a service interface with the given lifetime.
        /// </summary>
        protected void RegisterLoggableClass<TInterface, TImplementation>(ITypeLifetimeManager lifetimeManager)
            where TImplementation : TInterface
        {
            container.RegisterType<TInterface, TImplementation>(lifetimeManager);
        }
    }
}
