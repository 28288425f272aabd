/*
 * Builds the Autofac container. CreateContainer passes a new builder to the overridable
 * registration hook, whose base version registers GalbeliaService as one shared instance.
 */
using Autofac;
using BelneLin.Data;

namespace BelneLin
{
    public class AppStartup
    {
        public IContainer CreateContainer()
        {
            var cb = new ContainerBuilder();
            RegisterDepenencies(cb);
            return cb.Build();
        }

        protected virtual void RegisterDepenencies(ContainerBuilder cb)
        {
            cb.RegisterType<GalbeliaService>().AsSelf().SingleInstance();
        }
    }
}
