// Named in a using line only; nothing in it is used.
namespace MyExtension
{
}
