using System;
using System.IO;
using Autofac;
using BelneLin;
using BelneLin.Data;
using BelneLin.DL.Contracts;

namespace GartaVio.Classes
{
    /// <summary>
    /// The app's container: the SQLite file in the app's data folder for YMDatabase, and the one
    /// GalbeliaService the screens use, so the managers resolve the same service with its
    /// connection manager.
    /// </summary>
    public class DroidAppStartup : AppStartup
    {
        protected override void RegisterDepenencies(ContainerBuilder cb)
        {
            base.RegisterDepenencies(cb);
            cb.RegisterInstance(GalbeliaService.Instance).AsSelf();
            cb.RegisterType<SqlLiteConnectionHelper>().As<ISqlLiteConnectionHelper>().SingleInstance();
        }

        /// <summary>
        /// The database lives in the app's private documents folder.
        /// </summary>
        class SqlLiteConnectionHelper : ISqlLiteConnectionHelper
        {
            public string DatabaseFilePath()
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "gartavio.db3");
            }
        }
    }
}
