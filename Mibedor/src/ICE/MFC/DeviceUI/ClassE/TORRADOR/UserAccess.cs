/*
 * Manages password access to a device: an entered password is checked first against two fixed
 * strings held in the class, then against the device's own password store. The resulting device
 * level is mapped to a local AccessLevel, which is stored and announced through a
 * TORRADOR_Callbacks event. Password changes are staged on iApp.DevicePasswordInfo by slot index
 * (0 operator, 1 technician, 2 factory, 3 special), then serialized into a memory stream and sent
 * over iApp.Link by writeToDevice. A one-shot flag set by ResetPasswordConfiguration makes the
 * next write use the invalid form instead of the valid one.
 */
namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
    using System;
    using System.IO;
    using Mibedor.Devices;
    using LocalEnums;
    using System.Reflection.Emit;
    using AccessLevel = Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel;
    using PasswordConfiguration = Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.PasswordConfiguration;
    class UserAccess
    {
        // global vars
        private PasswordConfiguration passwordConfiguration = PasswordConfiguration.Passwordless;
        /// <summary>
        /// Current session level; it changes only through SetUserAccessLevel, so every change also
        /// raises the access-level callback.
        /// </summary>
        private AccessLevel accessLevel = AccessLevel.NoAccess;

        // superuser passwords
        private string FactoryHardCodedPass = "FACTORY_PASSWORD_PLACEHOLDER";
        private string specialHardCodedPass = "SPECIAL_PASSWORD_PLACEHOLDER";

        // objects
        private IDeviceApplication iApp = null;

        // properties
        private bool _isPasswordEnabled = false;
        public bool IsPasswordEnabled
        {
            get
            {
                // Reads the device's flag on every access, so the enabled state follows the device
                // rather than anything assigned through the setter.
                return iApp.DevicePasswordInfo.IsPasswordProtectEnabled;
            }
            set
            {
                _isPasswordEnabled = value;
            }
        }
        private bool invalidRequested = false;

        public UserAccess (IDeviceApplication iapp)
        {
            iApp = iapp;

            if (iApp != null)
            {
                IsPasswordEnabled = iApp.DevicePasswordInfo.IsPasswordProtectEnabled;
            }
        }

        private void writeHardCodedPasswords()
        {
            // Slots 2 and 3 are the same indices SetFactoryPassword and the special level use;
            // both are staged before the single write below sends them together.
            iApp.DevicePasswordInfo.ChangePassword(2, FactoryHardCodedPass);
            iApp.DevicePasswordInfo.ChangePassword(3, specialHardCodedPass);

            // write to device
            writeToDevice();
        }

        private void resetUserPasswords()
        {
            // Clears the user passwords in the staged device info; the write that follows sends
            // the cleared set.
            iApp.DevicePasswordInfo.ResetUserPasswords();

            // write to device
            writeToDevice();
        }

        public void ResetPasswordConfiguration()
        {
            iApp.DevicePasswordInfo.ResetPasswordConfiguration();
            // Must be set before writeToDevice, which reads it to choose WriteInvalid and then
            // clears it, so only this one write uses the invalid form.
            invalidRequested = true;

            // write to device
            writeToDevice();
        }

        public void SetOperatorPassword(string password)
        {
            iApp.DevicePasswordInfo.ChangePassword(0, password);

            // write to device
            writeToDevice();
        }

        public void SetTechnicianPassword(string password)
        {
            iApp.DevicePasswordInfo.ChangePassword(1, password);

            // write to device
            writeToDevice();
        }

        public void SetFactoryPassword(string password)
        {
            iApp.DevicePasswordInfo.ChangePassword(2, password);

            // write to device
            writeToDevice();
        }

        /// <summary>
        /// Stages the clear without writing; ChangeToSinglePoint depends on this and sends
        /// everything in one write after setting slot 1.
        /// </summary>
        private void clearUserPass()
        {
            iApp.DevicePasswordInfo.ResetUserPasswords();
        }

        private void writeToDevice()
        {
            // The key and the stream are rebuilt on every call, so each write carries the whole
            // staged password set, not just the slot that changed.
            uint s_Password = iApp.CreateKey(76u, 512u);
            System.IO.MemoryStream PasswordData = new System.IO.MemoryStream();

            if (invalidRequested)
            {
                iApp.DevicePasswordInfo.WriteInvalid(PasswordData);
                // Cleared at once so that later writes go back to WriteValid.
                invalidRequested = false;
            }
            else
                iApp.DevicePasswordInfo.WriteValid(PasswordData);

            Mibedor.Devices.XPlatformInterconnect.Write(iApp.Link, "Resetting Password", s_Password, PasswordData, null);
        }

        /// <summary>
        /// Logs the user in at whatever level the password grants. For example, a device password
        /// at Level2 sets Technician and returns true, while an unknown password sets NoAccess and
        /// returns false.
        /// </summary>
        public bool CheckPassword(string password)
        {
            // When protection is off, this returns false and leaves the level unchanged;
            // PasswordlessEntry is the path that grants access in that mode.
            if (IsPasswordEnabled)
            {
                // check hardcoded passowrds first 
                Mibedor.Devices.UserAccess hardAccess = checkHardCodedPasswords(password);

                // not a hardcoded passowrd
                Mibedor.Devices.UserAccess access;
                if (hardAccess == Mibedor.Devices.UserAccess.Invalid)
                    access = iApp.DevicePasswordInfo.CheckPassword(password);
                else
                    access = hardAccess;

                switch (access)
                {
                    case Mibedor.Devices.UserAccess.Invalid:
                        SetUserAccessLevel(AccessLevel.NoAccess);
                        return false;
                    case Mibedor.Devices.UserAccess.Level1:
                        SetUserAccessLevel(AccessLevel.Operator);
                        return true;
                    case Mibedor.Devices.UserAccess.Level2:
                        SetUserAccessLevel(AccessLevel.Technician);
                        return true;
                    case Mibedor.Devices.UserAccess.Level3:
                        SetUserAccessLevel(AccessLevel.Factory);
                        return true;
                    // Level4 and Level5 both collapse to the single local Special level.
                    case Mibedor.Devices.UserAccess.Level4:
                        SetUserAccessLevel(AccessLevel.Special);
                        return true;
                    case Mibedor.Devices.UserAccess.Level5:
                        SetUserAccessLevel(AccessLevel.Special);
                        return true;
                    default:
                        SetUserAccessLevel(AccessLevel.NoAccess);
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Succeeds only when the password's level equals desiredAccess exactly. A technician
        /// password asked for Operator returns false and leaves the level as it was.
        /// </summary>
        public bool CheckPassword(string password, AccessLevel desiredAccess)
        {
            if (IsPasswordEnabled)
            {
                // check hardcoded passowrds first 
                Mibedor.Devices.UserAccess hardAccess = checkHardCodedPasswords(password);

                // not a hardcoded passowrd
                Mibedor.Devices.UserAccess access;
                if (hardAccess == Mibedor.Devices.UserAccess.Invalid)
                    access = iApp.DevicePasswordInfo.CheckPassword(password);
                else
                    access = hardAccess;

                switch (access)
                {
                    case Mibedor.Devices.UserAccess.Invalid:
                        return false;
                    case Mibedor.Devices.UserAccess.Level1:
                        return checkAccessLvlMatch(AccessLevel.Operator, desiredAccess);
                    case Mibedor.Devices.UserAccess.Level2:
                        return checkAccessLvlMatch(AccessLevel.Technician, desiredAccess);
                    case Mibedor.Devices.UserAccess.Level3:
                        return checkAccessLvlMatch(AccessLevel.Factory, desiredAccess);
                    // Unlike the lower levels, Level4 and Level5 set Special before the match
                    // check, so the session becomes Special even when the check then returns
                    // false.
                    case Mibedor.Devices.UserAccess.Level4:
                        SetUserAccessLevel(AccessLevel.Special);
                        return checkAccessLvlMatch(AccessLevel.Special, desiredAccess);
                    case Mibedor.Devices.UserAccess.Level5:
                        SetUserAccessLevel(AccessLevel.Special);
                        return checkAccessLvlMatch(AccessLevel.Special, desiredAccess);
                    default:
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Pure permission test that never changes the stored level. For example, a factory
        /// password with reqAccess Technician returns true, and an operator password with reqAccess
        /// Factory returns false.
        /// </summary>
        public bool CheckPassAuthorization(string password, AccessLevel reqAccess)
        {
            if (IsPasswordEnabled)
            {
                // check hardcoded passowrds first 
                Mibedor.Devices.UserAccess hardAccess = checkHardCodedPasswords(password);

                // not a hardcoded passowrd
                Mibedor.Devices.UserAccess access;
                if (hardAccess == Mibedor.Devices.UserAccess.Invalid)
                    access = iApp.DevicePasswordInfo.CheckPassword(password);
                else
                    access = hardAccess;

                switch (access)
                {
                    case Mibedor.Devices.UserAccess.Invalid:
                        return false;
                    case Mibedor.Devices.UserAccess.Level1:
                        return checkAccessLvlOrAbove(AccessLevel.Operator, reqAccess);
                    case Mibedor.Devices.UserAccess.Level2:
                        return checkAccessLvlOrAbove(AccessLevel.Technician, reqAccess);
                    case Mibedor.Devices.UserAccess.Level3:
                        return checkAccessLvlOrAbove(AccessLevel.Factory, reqAccess);
                    case Mibedor.Devices.UserAccess.Level4:
                        return checkAccessLvlOrAbove(AccessLevel.Special, reqAccess);
                    case Mibedor.Devices.UserAccess.Level5:
                        return checkAccessLvlOrAbove(AccessLevel.Special, reqAccess);
                    default:
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Grants Operator without checking anything; the caller decides when passwordless mode
        /// applies.
        /// </summary>
        public bool PasswordlessEntry()
        {
            SetUserAccessLevel(AccessLevel.Operator);
            return true;
        }

        private Mibedor.Devices.UserAccess checkHardCodedPasswords(string password)
        {
            // The factory string maps to Level3 and the special string to Level4; anything else
            // yields Invalid, which tells callers to ask the device store.
            if (password == FactoryHardCodedPass)
                return Mibedor.Devices.UserAccess.Level3;
            else if (password == specialHardCodedPass)
                return Mibedor.Devices.UserAccess.Level4;
            return Mibedor.Devices.UserAccess.Invalid;
        }

        private bool checkAccessLvlMatch(Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel al, Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel desAc)
        {
            if (al == desAc)
            {
                SetUserAccessLevel(desAc);
                return true;
            }
            return false;
        }

        private bool checkAccessLvlOrAbove(Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel al, Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.AccessLevel reqAc)
        {
            // Compares the enums' underlying values, so the result follows the numeric order in
            // which AccessLevel members are declared.
            if (al >= reqAc)
                return true;
            return false;
        }

        public void SetUserAccessLevel(AccessLevel newAl)
        {
            accessLevel = newAl;
            // The event carries the value just stored, so listeners always see the same level
            // GetUserAccessLevel returns.
            TORRADOR_Callbacks.Raise_AccessLvlChangedEvent(accessLevel);
        }

        public AccessLevel GetUserAccessLevel()
        {
            return accessLevel;
        }

        public PasswordConfiguration GetUserPasswordConfig()
        {
            // Only slots 0 and 1 decide the mode; the factory and special slots are ignored.
            bool operatorIndex = iApp.DevicePasswordInfo.CheckIndex(0);
            bool technicianIndex = iApp.DevicePasswordInfo.CheckIndex(1);

            // Neither slot set gives Passwordless, technician only gives SinglePoint, and both
            // give MultiLevel. With only the operator slot set, no branch matches and the
            // previously cached configuration is returned.
            if (!operatorIndex && !technicianIndex)
                passwordConfiguration = PasswordConfiguration.Passwordless;
            else if (!operatorIndex && technicianIndex)
                passwordConfiguration = PasswordConfiguration.SinglePoint;
            else if (operatorIndex && technicianIndex)
                passwordConfiguration = PasswordConfiguration.MultiLevel;

            return passwordConfiguration;
        }

        /// <summary>
        /// The passwords array is read by position: SinglePoint uses element 0, MultiLevel uses
        /// elements 0 and 1 (operator, then technician), and Passwordless does not read the array.
        /// </summary>
        public bool SetPasswordConfiguration(PasswordConfiguration _passwordConfiguration, string[] passwords)
        {
            bool result = false;
            switch (_passwordConfiguration)
            {
                case PasswordConfiguration.Passwordless:
                    resetUserPasswords();
                    result = true;
                    TORRADOR_Callbacks.Raise_PassConfigChangedEvent(PasswordConfiguration.Passwordless);
                    break;
                case PasswordConfiguration.SinglePoint:
                    // Throws IndexOutOfRangeException if the array is empty, before anything is
                    // staged or written.
                    result = ChangeToSinglePoint(passwords[0]);
                    if (result)
                        TORRADOR_Callbacks.Raise_PassConfigChangedEvent(PasswordConfiguration.SinglePoint);
                    break;
                case PasswordConfiguration.MultiLevel:
                    result = ChangeToMultiLvl(passwords[0], passwords[1]);
                    if (result)
                        TORRADOR_Callbacks.Raise_PassConfigChangedEvent(PasswordConfiguration.MultiLevel);
                    break;
            }
            // Returns false when an empty password is rejected, in which case no change event is
            // raised.
            return result;
        }

        /// <summary>
        /// Clears all user passwords first so that slot 0 is left unset, which makes
        /// GetUserPasswordConfig report SinglePoint afterwards.
        /// </summary>
        private bool ChangeToSinglePoint(string pass1)
        {
            if (!String.IsNullOrEmpty(pass1))
            {
                clearUserPass();

                iApp.DevicePasswordInfo.ChangePassword(1, pass1);

                // write to device
                writeToDevice();
                return true;
            }
            return false;
        }

        private bool ChangeToMultiLvl(string pass1, string pass2)
        {
            // Both must be non-empty; if either is empty nothing is staged or written and the
            // caller raises no event.
            if (!String.IsNullOrEmpty(pass1) && !String.IsNullOrEmpty(pass2))
            {
                // No clear is done first because both user slots are overwritten before the single
                // write.
                iApp.DevicePasswordInfo.ChangePassword(0, pass1);
                iApp.DevicePasswordInfo.ChangePassword(1, pass2);

                // write to device
                writeToDevice();
                return true;
            }
            return false;
        }
    }
}
