/*
 * Two empty internal classes with no fields, only parameterless constructors.
 */
namespace vc.cppcli.modopts.l {
  internal class IsChar16_t {
	  public IsChar16_t ( ) { }
  }

  internal class IsChar32_t { 
	  public IsChar32_t ( ) { }
  }


} // end of namespace
