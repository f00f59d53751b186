using System;
using System.Threading.Tasks;
using AngleSharp.Io.Dom;


namespace AngleSharp.Io.PermissionsApi
{
    /// <summary>
    /// Represents the handler to prompt the user for a specific permission.
    /// </summary>
    /// <param name="origin">The origin which has caused the prompt.</param>
    /// <param name="name">The name of the requested permission.</param>
    /// <returns>The returned task.</returns>
    public delegate Task<PermissionState> PermissionPromptHandler(String origin, String name);
}
