// Stand-in for the Splat.Autofac package: Splat's locator answered from an Autofac container. What the
// container does not hold (ReactiveUI's own registrations, anything registered later) goes to a
// mutable Splat resolver beside it, which answers first; a service registered nowhere reads as null.
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;

namespace Splat.Autofac
{
    public class AutofacDependencyResolver : IDependencyResolver
    {
        private readonly IContainer container;
        private readonly ModernDependencyResolver others = new ModernDependencyResolver();

        public AutofacDependencyResolver(IContainer container)
        {
            this.container = container;
        }

        // As in Splat, what was registered last wins: a registration made after the container was built comes first.
        public object GetService(Type serviceType, string contract = null) =>
            others.HasRegistration(serviceType, contract) ? others.GetService(serviceType, contract)
            : contract == null ? container.ResolveOptional(serviceType)
            : container.TryResolveNamed(contract, serviceType, out var named) ? named : null;

        public IEnumerable<object> GetServices(Type serviceType, string contract = null)
        {
            var type = typeof(IEnumerable<>).MakeGenericType(serviceType);
            var own = (IEnumerable<object>)(contract == null ? container.Resolve(type) : container.ResolveNamed(contract, type));
            return own.Concat(others.GetServices(serviceType, contract)).ToArray();
        }

        public bool HasRegistration(Type serviceType, string contract = null) =>
            (contract == null ? container.IsRegistered(serviceType) : container.IsRegisteredWithName(contract, serviceType))
            || others.HasRegistration(serviceType, contract);

        public void Register(Func<object> factory, Type serviceType, string contract = null) => others.Register(factory, serviceType, contract);

        public void UnregisterCurrent(Type serviceType, string contract = null) => others.UnregisterCurrent(serviceType, contract);

        public void UnregisterAll(Type serviceType, string contract = null) => others.UnregisterAll(serviceType, contract);

        public IDisposable ServiceRegistrationCallback(Type serviceType, string contract, Action<IDisposable> callback) =>
            others.ServiceRegistrationCallback(serviceType, contract, callback);

        public void Dispose()
        {
            others.Dispose();
            container.Dispose();
        }
    }

    public static class AutofacDependencyResolverExtensions
    {
        /// <summary>Makes the container Splat's locator (ReactiveUI registers its own services again on the change).</summary>
        public static void UseAutofacDependencyResolver(this IContainer container) =>
            Locator.SetLocator(new AutofacDependencyResolver(container));
    }
}
