/*
 * Tracks which of 256 PLP ids are in use with a boolean table, handing out the lowest free id and
 * claiming, releasing or moving given ids.
 */
using System;

namespace T2Controls
{
public class PlpIdAdmin
{
	bool [] PlpIds = null;
	public PlpIdAdmin()
	{
		PlpIds = new bool[256];
		ClearPlpAdmin();
	}

	public void ClearPlpAdmin()
	{
		int i;
		for (i=0; i < 256; i++) PlpIds[i] = false;
	}

	public int GetFreePlpId()
	{
		int i;
		for (i=0; i < 256; i++)
		{
			if (!PlpIds[i])
			{
				PlpIds[i] = true;
				// The lowest free index wins: with 0 and 1 taken, 2 is returned.
				return i;
			}
		}
		throw new System.ApplicationException("Too many PLPs");
	}
	public bool AllocPlpId(int id)
	{
		// Returns false if the id was already taken, but marks it used either way.
		bool ret = !(PlpIds[id]);
		PlpIds[id] = true;
		return ret;
	}
	public void ReturnPlpId(int id) 
	{
		if ((id >= 0) && (id < 256) && PlpIds[id])
		{
			PlpIds[id] = false;
		}
		else throw new System.ApplicationException("PLP was not in use" + id);
	}
	public bool ReAllocPlpId(int newId, int oldId)
	{
		if (PlpIds[newId])
			return false;
		else
		{
			PlpIds[oldId] = false;
			PlpIds[newId] = true;
			return true;
		}
	}
}
}
