// Namespaces that the program's files name only in `using` directives; nothing in them is used.
// Declared empty here so that those directives bind.
namespace Boundary.BRATANIA.File { }
namespace Boundary.FIR { }
namespace Boundary.Other { }
namespace Boundary.SCM { }
namespace Common.EAI { }
namespace Control.CAM { }
namespace Control.ccl { }
namespace DBAccess.EAI.SqlServer2005 { }
namespace DBAccess.PDA { }
namespace DBInterface.EAI { }
namespace Entity.EAI { }
namespace Entity.PutAway { }
namespace Entity.Sys { }
namespace FileFormat.BCP { }
namespace FileFormat.EAI { }
namespace SkinFactory { }
namespace StockCount { }
namespace Tools { }
namespace Utilities.EAI { }
