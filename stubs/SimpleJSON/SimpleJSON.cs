// Stand-in for the SimpleJSON library: IAPManager.cs only imports the namespace.
namespace SimpleJSON
{
}
