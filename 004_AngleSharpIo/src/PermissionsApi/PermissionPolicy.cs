namespace AngleSharp.Io.PermissionsApi
{
    using AngleSharp.Dom;
    using AngleSharp.Io.Dom;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Deterministic policy based permission handling for the API.
    /// </summary>
    public sealed class PermissionPolicy : IPermissionPolicy
    {
        /// <summary>
        /// This single lock guards the name set and both state maps.
        /// </summary>
        private readonly Object _sync;
        private readonly HashSet<String> _names;
        private readonly Dictionary<String, PermissionState> _allOrigins;
        private readonly Dictionary<String, Dictionary<String, PermissionState>> _origins;

        /// <summary>
        /// Creates a new policy with a prompting default.
        /// </summary>
        public PermissionPolicy()
            : this(PermissionState.Prompt)
        {
        }

        /// <summary>
        /// Creates a new policy with the given default state.
        /// </summary>
        /// <param name="defaultState">The state for unspecified permissions.</param>
        public PermissionPolicy(PermissionState defaultState)
        {
            _sync = new Object();
            // Copied per policy, so Register affects only this instance.
            _names = new HashSet<String>(PermissionNames.All, StringComparer.Ordinal);
            _allOrigins = new Dictionary<String, PermissionState>(StringComparer.Ordinal);
            _origins = new Dictionary<String, Dictionary<String, PermissionState>>(StringComparer.Ordinal);
            DefaultState = defaultState;
        }

        /// <summary>
        /// Raised when specific permission state changes.
        /// </summary>
        public event EventHandler<PermissionChangedEventArgs> Changed;

        /// <summary>
        /// Gets the state used when the query has no explicit match.
        /// </summary>
        public PermissionState DefaultState { get; }

        /// <summary>
        /// Gets or sets the optional prompt handler.
        /// </summary>
        public PermissionPromptHandler PromptHandler { get; set; }

        /// <summary>
        /// Registers a supported name.
        /// </summary>
        /// <param name="name">A non-empty permission name.</param>
        public void Register(String name)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("The name of the permission is required.", nameof(name));
            }

            lock (_sync)
            {
                _names.Add(name);
            }
        }

        /// <summary>
        /// Checks if a permission name is allowed by the policy.
        /// </summary>
        /// <param name="name">The possibly undefined name.</param>
        public Boolean IsSupported(String name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return false;
            }

            lock (_sync)
            {
                return _names.Contains(name);
            }
        }

        /// <summary>
        /// Sets the fallback state for any origin.
        /// </summary>
        /// <param name="name">The supported name.</param>
        /// <param name="state">The new state.</param>
        public void Set(String name, PermissionState state)
        {
            lock (_sync)
            {
                EnsureSupported(name);
                _allOrigins[name] = state;
            }

            // An empty origin in the event marks a change to the all-origins fallback. The event
            // is raised outside the lock.
            Changed?.Invoke(this, new PermissionChangedEventArgs(String.Empty, name));
        }

        /// <summary>
        /// Sets the state for a specific origin and permission.
        /// </summary>
        /// <param name="origin">The resolved origin.</param>
        /// <param name="name">The supported name.</param>
        /// <param name="state">The new state.</param>
        public void Set(String origin, String name, PermissionState state)
        {
            origin = NormalizeOrigin(origin);

            if (origin.Length == 0)
            {
                throw new ArgumentException("An origin is required.", nameof(origin));
            }

            lock (_sync)
            {
                EnsureSupported(name);

                if (!_origins.TryGetValue(origin, out var permissions))
                {
                    permissions = new Dictionary<String, PermissionState>(StringComparer.Ordinal);
                    _origins[origin] = permissions;
                }

                permissions[name] = state;
            }

            Changed?.Invoke(this, new PermissionChangedEventArgs(origin, name));
        }

        /// <summary>
        /// Queries the status for an origin and permission.
        /// </summary>
        /// <param name="origin">The origin.</param>
        /// <param name="name">The permission name.</param>
        public PermissionState Query(String origin, String name)
        {
            // Lookup order is the origin-specific state, then the all-origins fallback, then
            // DefaultState. Unregistered names are not rejected here.
            origin = NormalizeOrigin(origin);
            lock (_sync)
            {
                if (_origins.TryGetValue(origin, out var permissions) && permissions.TryGetValue(name, out var state))
                {
                    return state;
                }

                if (_allOrigins.TryGetValue(name, out var fallback))
                {
                    return fallback;
                }

                return DefaultState;
            }
        }

        /// <summary>
        /// Queries the granted state and optionally uses the prompt handler.
        /// </summary>
        /// <param name="origin">The origin.</param>
        /// <param name="name">The permission name.</param>
        public async Task<PermissionState> RequestAsync(String origin, String name)
        {
            var state = Query(origin, name);

            // Any state other than Prompt is returned without calling the handler.
            if (state != PermissionState.Prompt)
            {
                return state;
            }

            var handler = PromptHandler;
            if (handler is null)
            {
                // Without a handler the request is denied and nothing is stored.
                return PermissionState.Denied;
            }

            var answer = await handler(NormalizeOrigin(origin), name).ConfigureAwait(false);
            // A handler answering Prompt also counts as denied and is not stored.
            if (answer == PermissionState.Prompt)
            {
                return PermissionState.Denied;
            }

            // The answer is stored only for a non-empty origin, so later queries return it without
            // prompting. Set throws if the name is not registered.
            if (NormalizeOrigin(origin).Length > 0)
            {
                Set(origin, name, answer);
            }

            return answer;
        }

        private void EnsureSupported(String name)
        {
            if (String.IsNullOrEmpty(name) || !_names.Contains(name))
            {
                throw new ArgumentException("The permission '" + name + "' is not registered.", nameof(name));
            }
        }

        private static String NormalizeOrigin(String origin)
        {
            if (String.IsNullOrEmpty(origin))
            {
                return String.Empty;
            }

            var url = new Url(origin);
            return url.IsInvalid || url.IsRelative ? origin : url.Origin ?? origin;
        }
    }
}
