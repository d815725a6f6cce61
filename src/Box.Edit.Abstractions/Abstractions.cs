/*
 * Interfaces that separate the editor's services from their hosting: service lifecycle, listing
 * service types, named-pipe servers and their factory, and lookups for the environment and its
 * endpoints.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;

namespace Box.Edit.Abstractions
{
    public interface IService
    {
        void Start();
        void Stop();
    }

    public interface IServices
    {
        IEnumerable<Type> GetServices();
    }

    public interface IPipeServer
    {
        void Start();
    }

    public interface IPipeServerFactory
    {
        IPipeServer Create(string pipeName, PipeSecurity pipeSecurity);
    }

    public interface IBoxEditEnvironment
    {
        string GetEnvironment();
        string GetMetricsEndpoint();
        string GetUpgradeEndpoint();
    }
}
