/*
 * Contract for a source of a platform identifier string together with its CodeAuthType.
 */
using UnityEngine;
using System.Security.Cryptography;

namespace EduUtils.Interface.DRM.Helpers
{
    public enum CodeAuthType
    {
        NONE, HW_ID, G_ID, A_ID, S_ID
    }
    
    public interface IPlatformID
    {
		string getID();
        CodeAuthType getAuthType();
    }
}
