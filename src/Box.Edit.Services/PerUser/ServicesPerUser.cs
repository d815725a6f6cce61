/*
 * Supplies the fixed set of service types for the per-user process as Type objects rather than
 * instances. The same array is returned on every call.
 */
using System;
using System.Collections.Generic;

namespace Box.Edit.Services.PerUser
{
    public class ServicesPerUser : Abstractions.IServices
    {
        private IEnumerable<Type> services;

        public ServicesPerUser()
        {
            // GetServices returns the types in this array order.
            services = new[]
            { 
                typeof(AutoUpgradeService),
                typeof(LocalComServerLauncher), 
                typeof(PipeServerStarter),
                typeof(MetricsService) 
            };
        }

        public IEnumerable<Type> GetServices()
        {
            return services;
        }
    }
}
