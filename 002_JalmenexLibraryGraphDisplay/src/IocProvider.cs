namespace Jalmenex.LibraryGraphDisplay
{
    using System;

    using Microsoft.Extensions.DependencyInjection;
    using Jalmenex.LibraryGraphDisplay;

    using CommunityToolkit.Mvvm.DependencyInjection;
    using CommunityToolkit.Mvvm.Messaging;

    /// <summary>
    /// Очень плохо, но работать с этим умею.
    /// Сделал так, чтобы Ioc настраивать извне через Jalmenex.LibraryGraphDisplay.
    /// </summary>
    internal static class IocProvider
    {
        public static void SetUp(IMessenger messenger, VisualizationHost visualizationHost)
        {
            //Теперь в методе SetUp не будет создаваться новый Ioc, а будет испльзоваться старый - Ioc.Default.
            var serviceCollection = new ServiceCollection();

            serviceCollection.AddSingleton(messenger);
            // Registered only as IHostProject, so resolving VisualizationHost by its concrete type
            // finds nothing.
            serviceCollection.AddSingleton<IHostProject>(visualizationHost);

            try
            {
                // Ioc.Default can be configured only once and throws InvalidOperationException on
                // a second call. Swallowing it means a repeated SetUp keeps the first provider,
                // and the messenger and host passed later are ignored.
                Ioc.Default.ConfigureServices(serviceCollection.BuildServiceProvider());
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
