// Stand-in for the ZenneLin utility libraries: the store files import these namespaces and call nothing in them.
namespace ZenneLin.Unity { }
namespace ZenneLin.UnitySwissArmy { }
