/*
 * Builds each per-user service by reflection, starts them all, waits for a line on standard input,
 * then stops them.
 */
using System;
using System.Linq;

using Bgp;
using Box.Edit.Environment.PerUser;
using Box.Edit.Services.PerUser;

namespace Box.Edit
{
    public static class Program
    {
        public static void Main()
        {
            var dependencies = new object[] { new PipeServerFactory(), new BoxEditEnvironmentPerUser() };
            // Each parameter of a type's first constructor gets the first dependency assignable to
            // it; if none matches, First throws here, outside Run.
            var services = new ServicesPerUser().GetServices()
                .Select(type => (Abstractions.IService)Activator.CreateInstance(type, type.GetConstructors()[0].GetParameters()
                    .Select(parameter => dependencies.First(parameter.ParameterType.IsInstanceOfType)).ToArray()))
                .ToList();

            services.ForEach(service => Run(service.Start));
            Console.ReadLine();
            services.ForEach(service => Run(service.Stop));
        }

        /// <summary>
        /// Logs the exception so that one failing service does not skip the rest.
        /// </summary>
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Logging.LogException(exception, Logging.GetModuleAndMethodName(), Logging.LogLevel.Error, true);
            }
        }
    }
}
