// Stand-in for a positioning device (IGeolocationPlatform of 004): this project has no GPS or
// location service. It reports the reading it was given, whatever the options.
namespace AngleSharp.Stubs;

using AngleSharp.Io.Dom;
using System.Threading.Tasks;

/// <summary>
/// A positioning device that stands still at one reading.
/// </summary>
public sealed class FixedGeolocationPlatform(GeolocationReading reading) : IGeolocationPlatform
{
    /// <inheritdoc />
    public Task<GeolocationReading> GetCurrentPositionAsync(GeolocationOptions options) => Task.FromResult(reading);
}
