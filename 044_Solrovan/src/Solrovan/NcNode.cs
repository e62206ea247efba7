/*
 * Provides NcNodeVC, a disposable base that binds a name to a native NC_NODE root, plus
 * cursor-style enumerators over native node lists, value lists and a PARAM_TREE_ELEM tree. The
 * node and value enumerators keep an AtHead flag, so the first MoveNext checks the current native
 * position instead of advancing past it, and Reset restores that state. Disposable types route
 * both Dispose() and their finalizer into Dispose(bool), and Dispose() then suppresses
 * finalization. Values returns a new EnumerableValues bound to this container, and value wrappers
 * are created on each read of Current.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Collections;
using System.Collections.Generic;
using NativeText;
namespace Solrovan
{
/*----------------------------------------------------------------------------*/
 internal partial class NcNodeVC : IValueContainerXmlSerialize, IValueContainer2, IDisposable
 {
  protected string nodeName;
  protected unsafe NC_NODE* RootNode;
  /// <summary>
  /// Set only by the constructors: the two-argument one leaves it false, the three-argument one
  /// stores the passed value.
  /// </summary>
  protected bool destroyOnDispose;
                  public unsafe NcNodeVC(string name, NC_NODE* root)
                                 {nodeName = name;RootNode = root;destroyOnDispose = false;}
                  public unsafe NcNodeVC(string name, NC_NODE* root, bool destroy)
                                 {nodeName = name;RootNode = root;destroyOnDispose = destroy;}
  private void DisposeFromUnmanaged(){Free();}
  private void DisposeFromManaged(){Free();}
  /// <summary>
  /// Finalization reaches the same Free call as explicit disposal, through Dispose(false).
  /// </summary>
  ~NcNodeVC(){Dispose(false);}
        
   /// <summary>
   /// Throws DigiException when no root was given, before any native call.
   /// </summary>
   public  unsafe int                      GetNodesCount(){if(RootNode==null)throw new DigiException("NcNodeVC. No Root set");int val=Module1.GetNodeCount(RootNode);GC.KeepAlive(this);return val;}
   /// <summary>
   /// Also throws without a root, even though it returns only the managed name.
   /// </summary>
   public virtual unsafe string            ContainerName{get{if(RootNode==null)throw new DigiException("NcNodeVC. No Root set");return nodeName;}}

   public virtual        IEnumerable       Values{get{return new EnumerableValues(this);}}
   /// <summary>
   /// Both branches end in Free; the flag only selects the helper.
   /// </summary>
   [HandleProcessCorruptedStateExceptions]protected virtual void Dispose(bool Destr)
                      {
                    if(Destr) {DisposeFromManaged();}
                           else
                              {
                                DisposeFromUnmanaged();
                              }
                      }
   public                         void Dispose()
                                    {
                                     Dispose(true);
                                     // Suppressing finalization after Dispose(true) keeps the
                                     // finalizer from running Free a second time.
                                     GC.SuppressFinalize(this);
                                     GC.KeepAlive(this);
                                    }

//---------------------------------------------------------------------------
 protected unsafe partial class Enumer : IEnumerator, IDisposable
  {
   private unsafe NC_NODE_REF* Ref;
   private bool AtHead;
   ~Enumer(){Dispose(false);}

   /// <summary>
   /// AtHead makes the first call after construction or Reset test the current node without
   /// advancing. Later calls advance first, then report whether the cursor still points at a valid
   /// node.
   /// </summary>
   public virtual unsafe bool MoveNext()
    {
     if (!AtHead) Module1.NativeListNodeNext((NativeListNode*)Ref); else AtHead = false;
     bool val=Module1.NativeListNodeIsValid((NativeListNode*)Ref);GC.KeepAlive(this);
     return val;
    }

   /// <summary>
   /// Resets the native cursor, then sets AtHead so the next MoveNext checks the first node.
   /// </summary>
   public virtual unsafe void Reset()
    {
     Module1.NativeListNodeReset((NativeListNode*)this.Ref);
     this.AtHead=true;
    }
   
   [HandleProcessCorruptedStateExceptions]protected virtual void Dispose(bool Destr)
                      {
                    if(Destr) DisposeFromManaged();
                           else
                              {
                                DisposeFromUnmanaged();
                              }
                      }
   public                         void Dispose()
                                    {
                                     Dispose(true);
                                     GC.SuppressFinalize(this);
                                     GC.KeepAlive(this);
                                    }
  }
//---------------------------------------------------------------------------
 protected unsafe partial class NcNodeValue : IValue, IDisposable
  {
   private NcNodeVC Container;
   private unsafe NC_VAL_REF* ValRef;
   ~NcNodeValue(){Dispose(false);}

   public virtual unsafe object Value
    {
     get
      {
       // Throws DigiException when the reference is null or the native node reports it is not
       // valid.
       if(this.ValRef!=null && Module1.NativeValueNodeIsValid((NativeValueNode*)this.ValRef) )
        {
         object val=ValRefToObject(this.ValRef);GC.KeepAlive(this);
         return val;
        }else throw new DigiException("Empty NC_VAL_REF reference");
      }
    }

   /// <summary>
   /// Both disposal paths call DeleteThis, so explicit Dispose and finalization share one cleanup.
   /// </summary>
   private void DisposeFromManaged(){DeleteThis();}
   private void DisposeFromUnmanaged(){DeleteThis();}

   [HandleProcessCorruptedStateExceptions]protected virtual void Dispose(bool Destr)
                      {
                    if(Destr) DisposeFromManaged();
                           else
                              {
                                DisposeFromUnmanaged();
                              }
                      }
   public                         void Dispose()
                                    {
                                     Dispose(true);
                                     GC.SuppressFinalize(this);
                                     GC.KeepAlive(this);
                                    }
  }
//--------------------------------------------------------------------------------------
 protected partial class EnumerableValues : IEnumerable
  {
   /// <summary>
   /// Holds the container passed in by NcNodeVC.Values, which creates a new instance on each read.
   /// </summary>
   private NcNodeVC Container;
   public EnumerableValues(NcNodeVC cont)
                                    {
                                     this.Container=cont;
                                    }
  }
//---------------------------------------------------------------------------

 protected unsafe partial class ValueEnumer : IEnumerator, IDisposable
  {
   private NcNodeVC Container;
   private unsafe NC_VAL_REF* Ref;
   private bool AtHead;
   ~ValueEnumer(){Dispose(false);}

   /// <summary>
   /// Each read builds a new NcNodeValue over the same Ref pointer, so two reads between MoveNext
   /// calls give distinct wrappers of one native value.
   /// </summary>
   public virtual unsafe object Current{get{return new NcNodeValue(Container,this.Ref);} }

   public virtual unsafe bool MoveNext()
    {
     // Same AtHead rule as Enumer.MoveNext, applied to the value cursor.
     if (!AtHead) Module1.NativeValueNodeNext((NativeValueNode*)Ref); else AtHead = false;
     bool val=Module1.NativeValueNodeIsValid((NativeValueNode*)Ref);GC.KeepAlive(this);
     return val;
    }
   public virtual unsafe void Reset()
    {
     Module1.NativeValueNodeReset((NativeValueNode*)this.Ref);
     this.AtHead = true;
    }
   [HandleProcessCorruptedStateExceptions]protected virtual void Dispose(bool Destr)
                      {
                    if(Destr) DisposeFromManaged();
                           else
                              {
                                DisposeFromUnmanaged();
                              }
                      }
   public                         void Dispose()
                                    {
                                     Dispose(true);
                                     GC.SuppressFinalize(this);
                                     GC.KeepAlive(this);
                                    }
  }
//---------------------------------------------------------------------------

}

/*----------------------------------------------------------------------------*/
 internal partial class ParamContainerEnumer : IEnumerator, IDisposable
  {
   private unsafe PARAM_TREE_ELEM* RootNode;
   private unsafe PARAM_TREE_ELEM* CurrentNode;
   private bool AtHead;

   public virtual unsafe object Current
    {
     get
      {
       object val;
       // Returns null before the first MoveNext and after Reset, since both leave CurrentNode
       // null; otherwise every read returns a new ParamTreeVC over the current node.
       if (CurrentNode!=null) val=new ParamTreeVC(CurrentNode); else val=null;
       return val;
      }
    }

   public unsafe ParamContainerEnumer(PARAM_TREE_ELEM* node)
    {
     this.RootNode=node;
     unsafe{this.CurrentNode=null;}
     this.AtHead=true;
    }
   /// <summary>
   /// Both cleanup helpers are empty: the enumerator frees neither RootNode nor CurrentNode.
   /// </summary>
   private void DisposeFromUnmanaged(){}
   private void DisposeFromManaged(){}
   ~ParamContainerEnumer(){Dispose(false);}

   /// <summary>
   /// Clears only managed state; unlike Enumer.Reset it makes no native call.
   /// </summary>
   public virtual unsafe void            Reset()
                                  {
                                   CurrentNode=null;
                                   AtHead=true;
                                  }

  
   [HandleProcessCorruptedStateExceptions]protected virtual void Dispose(bool Destr)
                      {
                    if(Destr) DisposeFromManaged();
                           else
                              {
                                DisposeFromUnmanaged();
                              }
                      }
   public                         void Dispose()
                                    {
                                     Dispose(true);
                                     GC.SuppressFinalize(this);
                                     GC.KeepAlive(this);
                                    }
  }

/*---------------------------------------------------------------------------*/
 internal partial class ParamValue : IValue
 {
  private unsafe PARAM_TREE_ELEM* Node;

  /// <summary>
  /// Returns null for a wrapper with no node; otherwise copies the native name into a new string.
  /// </summary>
  public virtual unsafe string Name     {get {string val;if(Node!=null)val=new string(Module1.GetStringBufferChars((AtlStringBuffer*)Module1.GetParamName(Node)));else val=null;GC.KeepAlive(this);return val;}} 

 }
/*---------------------------------------------------------------------------*/
 internal partial class ParamValueEnumer: IEnumerator, IEnumerable
 {
  private unsafe PARAM_TREE_ELEM* RootNode;
  private bool AtHead;
  private unsafe PARAM_TREE_ELEM* CurrentNode;

  public unsafe ParamValueEnumer(PARAM_TREE_ELEM* node)
   {
    this.RootNode=node;
    this.AtHead=true;
    this.CurrentNode=null;
   }

  public virtual unsafe object Current
   {
     get
      {
       object val;
       if (CurrentNode!=null) val=new ParamValue(CurrentNode);
                         else val=null;
       return val;
      }

   }
  public virtual unsafe void            Reset()
                                  {
                                   CurrentNode=null;
                                   AtHead=true;
                                  }

  /// <summary>
  /// Returns this same object, so every foreach over one ParamValueEnumer shares its CurrentNode
  /// and AtHead state, and GetEnumerator does not reset them.
  /// </summary>
  public virtual IEnumerator        GetEnumerator()
                                  {
                                   return this;
                                  }

 }

/*----------------------------------------------------------------------------*/
}
