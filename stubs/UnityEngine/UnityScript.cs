// Stand-in for the Unity engine: the UnityScript runtime namespaces that the decompiled scripts name.
// The scripts use nothing from them; each holds one empty class so that the namespace exists.
namespace Boo.Lang.Runtime { public static class RuntimeServices { } }
namespace UnityScript.Lang { public static class UnityRuntimeServices { } }
