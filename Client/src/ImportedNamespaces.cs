// Namespaces the client files import (using) that hold nothing they need; declared so the imports resolve.
namespace Engine.Utility.CoroutineManagment { }
namespace Entities.Extensions { }
namespace Photon { }
