/*
 * Keeps four password levels that count only when the 32-bit signature read from the stream equals
 * the one the caller supplies. Read takes the signature and, on a match, four strings; otherwise
 * the strings are not read and every level is emptied. CheckPassword maps the first level whose
 * stored text equals the input to Level1 through Level4. WriteValid writes the block back with the
 * caller's signature, and WriteInvalid with zero and empty strings.
 */
using System;

using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware
{
	/*=============================================================================
		class Password
	=============================================================================*/

	/// <summary>
 	/// Summary description for Password.
 	/// </summary>
	public class Password
	{
		private const int maxPwLength = 12;

		private const int maxPwLevels = 4;

        public const int Sz = 52;

		private uint signatureFromUI;

		private uint signatureFromDevice;

		private string[] passwords = new string[maxPwLevels];


		public Password(uint customSignature)
		{
			this.signatureFromUI = customSignature;
		}

		public Password(uint customSignature, System.IO.Stream stream) : 
            this(customSignature)
		{
			this.signatureFromUI = customSignature;

			// use the signature values to detemine validity
			Read(stream);
		}

		public bool IsPasswordProtectEnabled
		{
			get
			{
				// Reflects the last Read; before any Read the device value is 0, so a caller
				// signature of 0 reports true.
				return signatureFromDevice == signatureFromUI;
			}
		}

		public void Read(System.IO.Stream stream)
		{
			// read the header (signature)
			signatureFromDevice = Serialization.ReadUInt32(stream);

			// On a mismatch the stream is left just after the signature, with the password strings
			// unread.
			if (!signatureFromDevice.Equals(signatureFromUI))
				// invalid signature...
				reset();
			else
				// read passwords
				for (int l=0; l<passwords.Length; l++)
					this.passwords[l] = Serialization.ReadString(stream);
		}

		public void WriteValid(System.IO.Stream stream)
		{
			Devices.Utilities.Serialization.Write(signatureFromUI, stream);
			for (int l=0; l<this.passwords.Length; l++)
				Serialization.Write(this.passwords[l], stream);
		}

		public void WriteInvalid(System.IO.Stream stream)
		{
			// Writes a zero signature and four empty strings; reading that back with a non-zero
			// caller signature empties all levels.
			Serialization.Write((uint)0, stream);
			for (int l=0; l<this.passwords.Length; l++)
				Serialization.Write(string.Empty, stream);
		}

		// 'pw' is the password to check.
		public UserAccess CheckPassword(string pw)
		{
			string subgood;

			if( !string.IsNullOrEmpty(pw) )
			{
				// check for valid and return the level found...
				for (int l=0; l<passwords.Length; l++)
				{
					subgood = this.passwords[l];
					if( !string.IsNullOrEmpty(subgood) )
						if (string.Compare(subgood, pw) == 0)
						{
							switch (l)
							{
								case 0: 
									return UserAccess.Level1;
								case 1: 
									return UserAccess.Level2;
								case 2: 
									return UserAccess.Level3;
								case 3: 
									return UserAccess.Level4;
							}
						}
				}
			}

			// not valid
			return UserAccess.Invalid;
		}


        public void ChangePassword(int index, string pass)
        {
            // A null or empty value is ignored, so this cannot clear a level; an index outside 0
            // to 3 throws.
            if (!string.IsNullOrEmpty(pass))
            {
                this.passwords[index] = pass;
            }
        }

        public void ResetUserPasswords()
		{
            // Only the first two levels are emptied; levels 3 and 4 keep their text.
            passwords[0] = string.Empty;
            passwords[1] = string.Empty;
		}

        public void ResetPasswordConfiguration()
		{
            // Sets every level to null rather than empty; CheckPassword and CheckIndex treat both
            // alike.
            passwords[0] = null;
            passwords[1] = null;
            passwords[2] = null;
            passwords[3] = null;
		}

		public bool CheckIndex(int index)
		{
			bool result = false;
			string str = this.passwords[index];

			if (string.IsNullOrEmpty(str))
				return false;

			result = true;

			return result;

		}

        private void reset()
		{
			for (int l=0; l<passwords.Length; l++)
				passwords[l] = string.Empty;
		}
	}
}
