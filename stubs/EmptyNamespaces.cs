// Stand-in for SimpleJSON and DG.DeInspektor.Attributes: src imports them but calls nothing in them.
namespace SimpleJSON
{
}

namespace DG.DeInspektor.Attributes
{
}
