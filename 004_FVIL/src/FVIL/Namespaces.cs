// Namespaces that files import but that hold no types of their own.
namespace FVIL.MP
{
}

namespace FVIL.MACRO
{
}
