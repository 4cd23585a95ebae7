namespace DalnoRia
{
    public class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant
    {
    }
}
