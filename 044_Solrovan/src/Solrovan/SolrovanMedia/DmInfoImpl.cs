/*
 * Empty IDmInfo implementation with no members of its own.
 */
namespace Solrovan.SolrovanMedia
{
  internal class DmInfoImpl : IDmInfo
  {
  }
}
