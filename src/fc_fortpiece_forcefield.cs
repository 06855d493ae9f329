[System.Serializable]
public class fc_fortpiece_forcefield : fc_fortpiece
{
	public fc_fortpiece_forcefield():
		base()
	{
	}

	protected override  void setRenderStage ( System.Int32 nStage )
	{		
		activeRenderStage = renderer;		
	}
}
