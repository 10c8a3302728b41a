// Stand-in for the Prime31 plug-ins: only the namespace, which level.cs names and uses nothing from.
namespace Prime31
{
}
