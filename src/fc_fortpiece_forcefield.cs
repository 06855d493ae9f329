/// <summary>
/// Forcefield variant whose stage changes only target its own renderer.
/// </summary>
[System.Serializable]
public class fc_fortpiece_forcefield : fc_fortpiece
{
	protected override void setRenderStage ( int nStage )
	{		
		activeRenderStage = renderer;		
	}
}
