// Stand-in for the tweening, Facebook and in-app purchase packages: the scripts import these namespaces and use
// nothing from them, so they are declared empty.
namespace DG.Tweening { }
namespace Facebook.Unity { }
namespace UnityEngine.Purchasing { }
