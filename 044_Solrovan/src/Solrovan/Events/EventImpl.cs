/*
 * Wraps a native event block as an IEvent. It reads the event's type string through Module1
 * helpers, clones the event into a new wrapper, and links its own cleanup into the NcNodeVC
 * dispose chain.
 */
using System;
using System.Runtime.ExceptionServices;
using NativeText;

namespace Solrovan.Events
{
/*----------------------------------------------------------------------------*/
 internal partial class EventImpl : NcNodeVC,  IEvent
 {
  private unsafe NativeBlockKv* NativeEvent;
  private bool Destroy;

  /*Attributes---------------------------------------------------------------*/
  public virtual unsafe string     Type    {get {  string Val = new string   (Module1.GetStringBufferChars(&Module1.GetEventInfo(NativeEvent)->Type));GC.KeepAlive(this); return Val;}}

  private void DisposeFromUnmanaged(){Finalizer();}
  private void DisposeFromManaged(){Finalizer();}

  /*IDisposible=============================================================*/
  [HandleProcessCorruptedStateExceptions]protected override void Dispose(bool Destr)
  {
   // Both branches run this class's cleanup first and the base cleanup in finally, so base.Dispose
   // still runs if Finalizer throws.
   if(Destr==true)
    {
     try{DisposeFromManaged();}
     finally{base.Dispose(true);}
    }
   else
    {
     try{DisposeFromUnmanaged();}
     finally{base.Dispose(false);}
    }
  }
  /*-----------------------------------------------------------------------*/
  public virtual unsafe object              Clone()
   {
    EventImpl Ev=new EventImpl(Module1.WrapEventNode(Module1.CloneNativeEvent(NativeEvent)));

    // Keeps the source wrapper reachable until the native clone has been made.
    GC.KeepAlive(this); 
    return Ev;
   }

 }
/*----------------------------------------------------------------------------*/
}
