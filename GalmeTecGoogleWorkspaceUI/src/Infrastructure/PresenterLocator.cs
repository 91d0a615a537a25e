using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;
using Microsoft.Extensions.DependencyInjection;

namespace GalmeTec.GoogleWorkspace.UI.Infrastructure;

/// <summary>
/// Resolves presenters from the host's container; presenters and views are transient, so each call
/// builds a new pair.
/// </summary>
public class PresenterLocator : IPresenterLocator
{
    private readonly IServiceProvider _services;

    public PresenterLocator(IServiceProvider services)
    {
        _services = services;
    }

    public T Create<T>()
    {
        return _services.GetRequiredService<T>();
    }
}
