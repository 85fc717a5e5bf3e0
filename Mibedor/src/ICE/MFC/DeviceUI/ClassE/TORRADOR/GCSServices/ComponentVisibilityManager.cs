/*
 * Decides whether particular UI components are shown and enabled for a given access level.
 * ComponentVisibilityService wraps a ComponentVisibilityManager, which maps each ComponentType to
 * a provider and forwards the query along with the main form it was built with. Types with no
 * registered provider come back hidden and disabled. The abort button provider looks only at the
 * access level, while the override button provider also requires mainform.IApp.DiscoveryInfo to
 * report version 7.5 or later. DiscoveryInfo is read again on every override query rather than
 * cached, so results follow its current values.
 */
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.Desktop;
using System.Collections.Generic;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.GCSServices
{
    sealed class ComponentVisibilityManager
    {
        /// <summary>
        /// Holds one provider per registered ComponentType; it is filled once by
        /// InitializeVisibilityProviders and not modified afterwards.
        /// </summary>
        private Dictionary<ComponentType, IComponentVisibilityProvider> componentVisibilityMap;

        /// <summary>
        /// Passed to every provider call; it must be non-null for OverrideButton queries, because
        /// that provider reads IApp.DiscoveryInfo from it.
        /// </summary>
        MainFormGC mainform = null;

        public ComponentVisibilityManager(MainFormGC _mainForm)
        {
            mainform = _mainForm;
            componentVisibilityMap = new Dictionary<ComponentType, IComponentVisibilityProvider>();
            // Runs after the dictionary exists; Dictionary.Add throws ArgumentException on a
            // duplicate key, so registering the same ComponentType twice fails at construction.
            InitializeVisibilityProviders();
        }

        private void InitializeVisibilityProviders()
        {
            componentVisibilityMap.Add(ComponentType.AbortButton, new AbortButtonVisibilityProvider());
            componentVisibilityMap.Add(ComponentType.OverrideButton, new OverrideButtonVisibilityProvider());
        }

        public bool IsComponentVisible(ComponentType componentType, LocalEnums.LocalEnums.AccessLevel currentAccessLevel)
        {
            IComponentVisibilityProvider provider;
            // TryGetValue avoids a KeyNotFoundException, so an unregistered ComponentType falls
            // through to false instead of throwing.
            if(componentVisibilityMap.TryGetValue(componentType, out provider))
            {
                return provider.IsComponentVisible(currentAccessLevel,mainform);
            }
            return false;
        }

        public bool IsComponentEnabled(ComponentType componentType, LocalEnums.LocalEnums.AccessLevel currentAccessLevel)
        {
            IComponentVisibilityProvider provider;
            // Same lookup as IsComponentVisible; an unregistered type is reported as disabled.
            if(componentVisibilityMap.TryGetValue(componentType, out provider))
            {
                return provider.IsComponentEnabled(currentAccessLevel, mainform);
            }
            return false;
        }
    }

    /// <summary>
    /// Visible and enabled for Technician, Factory and Special, and hidden for Operator and
    /// NoAccess; the form argument is ignored.
    /// </summary>
    sealed class AbortButtonVisibilityProvider : IComponentVisibilityProvider
    {

        public bool IsComponentVisible(LocalEnums.LocalEnums.AccessLevel al, MainFormGC _mainForm)
        {
            switch (al)
            {
                case LocalEnums.LocalEnums.AccessLevel.Operator:
                    return false;
                case LocalEnums.LocalEnums.AccessLevel.Technician:
                    return true;
                case LocalEnums.LocalEnums.AccessLevel.Factory:
                    return true;
                case LocalEnums.LocalEnums.AccessLevel.Special:
                    return true;
                case LocalEnums.LocalEnums.AccessLevel.NoAccess:
                    return false;

                // Catches integers outside the enum, such as (AccessLevel)7, which are treated as
                // no access.
                default:
                    return false;
            }
        }

        public bool IsComponentEnabled(LocalEnums.LocalEnums.AccessLevel al, MainFormGC _mainForm)
        {
            switch (al)
            {
                case LocalEnums.LocalEnums.AccessLevel.Operator:
                    return false;
                case LocalEnums.LocalEnums.AccessLevel.Technician:
                    return true;
                case LocalEnums.LocalEnums.AccessLevel.Factory:
                    return true;
                case LocalEnums.LocalEnums.AccessLevel.Special:
                    return true;
                case LocalEnums.LocalEnums.AccessLevel.NoAccess:
                    return false;

                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Visible and enabled only for Factory and Special, and only when the version check passes;
    /// the visible and enabled tables are identical.
    /// </summary>
    sealed class OverrideButtonVisibilityProvider : IComponentVisibilityProvider
    {

        public bool IsComponentVisible(LocalEnums.LocalEnums.AccessLevel al, MainFormGC _mainForm)
        {
            // If the version check fails, the result is false whatever the access level, so even
            // Factory gets false on older versions.
            bool compatible = checkFirmwareCompatability(_mainForm);

            if(compatible)
            {
                switch (al)
                {
                    case LocalEnums.LocalEnums.AccessLevel.Operator:
                        return false;
                    case LocalEnums.LocalEnums.AccessLevel.Technician:
                        return false;
                    case LocalEnums.LocalEnums.AccessLevel.Factory:
                        return true;
                    case LocalEnums.LocalEnums.AccessLevel.Special:
                        return true;
                    case LocalEnums.LocalEnums.AccessLevel.NoAccess:
                        return false;

                    default:
                        return false;
                }
            }

            return false;

            
        }

        public bool IsComponentEnabled(LocalEnums.LocalEnums.AccessLevel al, MainFormGC _mainForm)
        {
            bool compatible = checkFirmwareCompatability(_mainForm);

            if(compatible)
            {
                switch (al)
                {
                    case LocalEnums.LocalEnums.AccessLevel.Operator:
                        return false;
                    case LocalEnums.LocalEnums.AccessLevel.Technician:
                        return false;
                    case LocalEnums.LocalEnums.AccessLevel.Factory:
                        return true;
                    case LocalEnums.LocalEnums.AccessLevel.Special:
                        return true;
                    case LocalEnums.LocalEnums.AccessLevel.NoAccess:
                        return false;

                    default:
                        return false;
                }

            }

            return false;  
        }

        /// <summary>
        /// Traced: Major 8 gives true; 7.5 gives true; 7.4 gives false; 6.9 gives false because
        /// Minor is only consulted when Major is exactly 7.
        /// </summary>
        private bool checkFirmwareCompatability(MainFormGC _mainForm )
        {
            if(_mainForm.IApp.DiscoveryInfo.Major > 7)
            {
                return true;
            }
            else if(_mainForm.IApp.DiscoveryInfo.Major == 7)
            {
                // Equivalent to Minor >= 5.
                if (!(_mainForm.IApp.DiscoveryInfo.Minor < 5))
                    return true;
            }
            return false;

        }
    }
    
    /// <summary>
    /// Thin facade that builds its own manager, so each service instance has its own providers tied
    /// to the form passed in.
    /// </summary>
    sealed class ComponentVisibilityService
    {
        private ComponentVisibilityManager _visibilityManager;
        public ComponentVisibilityService(MainFormGC mainForm)
        {
            _visibilityManager = new ComponentVisibilityManager(mainForm);
        }

        public bool IsComponentVisible(ComponentType componentType, LocalEnums.LocalEnums.AccessLevel currentAccessLevel)
        {
            return _visibilityManager.IsComponentVisible(componentType, currentAccessLevel);
        }

        public bool IsComponentEnabled(ComponentType componentType, LocalEnums.LocalEnums.AccessLevel currentAccessLevel)
        {
            return _visibilityManager.IsComponentEnabled(componentType, currentAccessLevel);
        }
    }
}
