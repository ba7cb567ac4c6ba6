// Stand-in for the libraries whose namespaces MHUIReviveView imports; it uses none of their types.
namespace Common.HttpPro { }
namespace Common.Share { }
namespace com.cyvovel.sox { }
