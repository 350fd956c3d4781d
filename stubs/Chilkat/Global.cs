// Stand-in for Chilkat.Global (the outside Chilkat library is not served). The stand-in holds no
// licence keys and unlocks nothing: UnlockBundle always answers false. The classes of this project
// do their work on BouncyCastle and .NET cryptography and do not depend on it, like the real
// library before its trial ends; 007 only prints the answer.
namespace Chilkat
{
    public class Global
    {
        public string LastErrorText { get; private set; } = string.Empty;

        public bool UnlockBundle(string unlockCode)
        {
            LastErrorText = "No unlock code is accepted by this stand-in.";
            return false;
        }
    }
}
