// Stand-ins for the XNA assemblies Microsoft.Xna.Framework.Net and Microsoft.Xna.Framework.Storage,
// which MonoGame does not have. The game only names them in using lines, so they stay empty.
namespace Microsoft.Xna.Framework.Net
{
}

namespace Microsoft.Xna.Framework.Storage
{
}
