using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System;

/// <summary>
/// The Encrypted PlayerPrefs provides the same interface as Unitys built-in PlayerPrefs
/// with the exception that all keys will be stored in encrypted form, for
/// more details regarding the use of the Unity PlayerPrefs mechanism take a look at:
///     http://docs.unity3d.com/Documentation/ScriptReference/PlayerPrefs.html
/// </summary>
class EncPlayerPrefs
{
    // Its usually not a good idea to hard-code your encryption key, because if someone reverse-engineers
    // your binary they can find it. A marginally better approach is to convert it from a string to a byte
    // array, but this will only fool a casual observer.
    // A better strategy would be to create a random hash at first launch, and store it securely on the device.
    // For more information on strategies for securely obfuscating encryption keys when absolutely necessary,
    // check this StackOverflow question:
    // http://stackoverflow.com/questions/6620157/best-practices-for-storing-cryptographic-keys-on-ios/6620569#6620569
    private static readonly byte[] KeyArray = Encoding.UTF8.GetBytes("REPLACE_WITH_KEY");

    /// <summary>
    /// If you want to encrypt the VALUES as well as the KEYS, set this to true,
    /// but bear in mind that PlayerPrefs.GetInt()/GetFloat()/GetString() will fail 
    /// because the key will be different than what was originally used.
    /// 
    /// Instead you will have to use EncPlayerPrefs.GetInt()/GetFloat()/GetString()
    /// which will take care of practically all translations needed for values.
    /// </summary>
    private static bool doValueEncryption = false;

    #region PlayerPrefs Wrapper


    /// <summary>
    /// Sets the int.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    public static void SetInt(string key, int value)
    {
        // Keys are always encrypted; this flag only decides whether the value is stored as an
        // encrypted string or as a native int.
        if (doValueEncryption)
        {
            // The int is stored as its decimal text so it can go through the same string
            // encryption as SetString values.
            PlayerPrefs.SetString(Encrypt(key), Encrypt(value.ToString()));
        }
        else
        {
            PlayerPrefs.SetInt(Encrypt(key), value);
        }
    }

    /// <summary>
    /// Sets the float.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    public static void SetFloat(string key, float value)
    {
        // Floats are never value-encrypted, even when doValueEncryption is true; only the key is
        // transformed.
        PlayerPrefs.SetFloat(Encrypt(key), value);
    }

    /// <summary>
    /// Sets the string.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    public static void SetString(string key, string value)
    {
        if (doValueEncryption)
        {
            PlayerPrefs.SetString(Encrypt(key), Encrypt(value));
        }
        else
        {
            PlayerPrefs.SetString(Encrypt(key), value);
        }
    }

    /// <summary>
    /// Gets the int.
    /// </summary>
    /// <returns>The int.</returns>
    /// <param name="key">Key.</param>
    public static int GetInt(string key)
    {
        return GetInt(key, 0);
    }

    /// <summary>
    /// Gets the float.
    /// </summary>
    /// <returns>The float.</returns>
    /// <param name="key">Key.</param>
    public static float GetFloat(string key)
    {
        return GetFloat(key, 0.0f);
    }

    /// <summary>
    /// Gets the string.
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="key">Key.</param>
    public static string GetString(string key)
    {
        return GetString(key, string.Empty);
    }

    /// <summary>
    /// PlayerPrefs value retrieved from iOS appears to be set to 0 when encrypted int was not stored since app was installed.
    /// E.g an encrypted key that has not been set will return 0 (yet it's not an uninitialised appearing as localised 0 on native side)
    /// </summary>
    /// <returns>The int.</returns>
    /// <param name="key">Key.</param>
    /// <param name="defaultValue">Default value.</param>
    public static int GetInt(string key, int defaultValue)
    {
        // With value encryption on, the int lives under a string entry, so reading it with
        // PlayerPrefs.GetInt would not find it.
        if (doValueEncryption)
        {
            /************ CORRECT(Android and iOS)  ************/
            if (HasKey(key))
            {
                // If data was previously stored
                string temp = PlayerPrefs.GetString( Encrypt(key), Encrypt(defaultValue.ToString()));
                // An empty stored string falls through to defaultValue instead of being handed to
                // Decrypt, which would fail on it.
                if (!string.IsNullOrEmpty(temp))
                {
					string decryptedStr = Decrypt(temp);
					int result = 0;
					// TryParse keeps a decrypted string that is not a valid int from throwing; the
					// caller gets defaultValue instead.
					bool parseSucceeded = int.TryParse(decryptedStr, out result);

					if (parseSucceeded)
					{
						return result;
					}
                }
            }
            
            return defaultValue;
        }
        else
        {
            // This is the path we take if we're not doing any Value Encryption.
            // The thing to note is that PlayerPrefs.GetXX/SetXX functions will 
            // neve be seen by the native layer if we're encrypting the Keys, so
            // these functions will never fail, and it makes no difference if 
            // defaultValue was passed along or not.

            return PlayerPrefs.GetInt(Encrypt(key), defaultValue);
        }
    }

    /// <summary>
    /// Gets the float.
    /// </summary>
    /// <returns>The float.</returns>
    /// <param name="key">Key.</param>
    /// <param name="defaultValue">Default value.</param>
    public static float GetFloat(string key, float defaultValue)
    {
        return PlayerPrefs.GetFloat(Encrypt(key), defaultValue);
    }

    /// <summary>
    /// Gets the string.
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="key">Key.</param>
    /// <param name="defaultValue">Default value.</param>
    public static string GetString(string key, string defaultValue)
    {
        if (doValueEncryption)
        {
            // The fallback passed in is the encrypted default, so a missing key decrypts back to
            // defaultValue; a null defaultValue would make Encrypt fail here.
            string temp = PlayerPrefs.GetString(Encrypt(key), Encrypt(defaultValue));
            if (!String.IsNullOrEmpty(temp))
            {
                return Decrypt(temp);
            }
            else
            {
                return defaultValue;
            }
        }
        else
        {
            return PlayerPrefs.GetString(Encrypt(key), defaultValue);
        }
    }

    /// <summary>
    /// Determines if key exists
    /// </summary>
    /// <returns><c>true</c> if this instance has key the specified key; otherwise, <c>false</c>.</returns>
    /// <param name="key">Key.</param>
    public static bool HasKey(string key)
    {
        // The lookup uses the encrypted form of the key, so it only finds entries written through
        // this class.
        return PlayerPrefs.HasKey(Encrypt(key));
    }

    /// <summary>
    /// Deletes the key.
    /// </summary>
    /// <param name="key">Key.</param>
    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(Encrypt(key));
    }

    /// <summary>
    /// Save this instance.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Deletes all keys.
    /// </summary>
    public static void DeleteAll()
    {
        // This clears every PlayerPrefs entry, including ones written directly rather than through
        // this wrapper.
        PlayerPrefs.DeleteAll();
    }

    #endregion

    #region AES implementation


    /// <summary>
    /// Decrypt the specified value using the global KeyArray byte[] as key.
    ///
    /// - The string being decrypted is first converted from Base64 to a byte[].
    /// - The it is decrypted into another byte[].
    /// - Finally it is converted back into a string using UTF8 encoding.
    /// 
    /// If any of these steps fail, an exception will be triggered:
    ///     - Input string is not Base64, or there are too few padding characters (=)
    ///     - Value cannot be converted into a valid Unicode string using UTF8 Encoding.
    /// </summary>
    /// <param name="value">This is the string to be decrypted into plain text.</param>
    private static string Decrypt(string value)
    {
        // Throws FormatException when the input is not valid Base64.
        byte[] cipherText = Convert.FromBase64String(value);
        // ECB with no IV makes encryption deterministic: the same key string always yields the
        // same ciphertext, which is what lets an encrypted key be found again on lookup.
        RijndaelManaged rijndaelCipher = new RijndaelManaged
        {
            KeySize = 128,
            Key = KeyArray,
            Mode = CipherMode.ECB,
            Padding = PaddingMode.PKCS7
        };

        using (ICryptoTransform transform = rijndaelCipher.CreateDecryptor())
        {
            // Throws CryptographicException if the data was encrypted with a different key or the
            // padding is invalid.
            byte[] plainText = transform.TransformFinalBlock(cipherText, 0, cipherText.Length);
            return Encoding.UTF8.GetString(plainText);
        }
    }

    /// <summary>
    /// Encrypt the specified value using the global KeyArray byte[] as key.
    /// </summary>
    /// <param name="value">This is the string to be encrypted into cipher text.</param>
    private static string Encrypt(string value)
    {
        // Encoding.UTF8.GetBytes throws on a null value, so null keys or values cannot be stored.
        Byte[] plainText = Encoding.UTF8.GetBytes(value);
        RijndaelManaged rijndaelCipher = new RijndaelManaged
        {
            KeySize = 128,
            Key = KeyArray,
            Mode = CipherMode.ECB,
            Padding = PaddingMode.PKCS7
        };

        using (ICryptoTransform encryptor = rijndaelCipher.CreateEncryptor())
        {
            Byte[] cipherText = encryptor.TransformFinalBlock(plainText, 0, plainText.Length);
            // Output is a whole number of 16-byte blocks in Base64, so a 5-byte key encrypts to
            // one block, which is 24 Base64 characters.
            return Convert.ToBase64String(cipherText, 0, cipherText.Length);
        }
    }


    #endregion




   
}
