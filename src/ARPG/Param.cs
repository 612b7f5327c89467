// Named in using lines only; nothing in it is used.
namespace ARPG.Param
{
}
