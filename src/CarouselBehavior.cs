/*
 * Builds one ring level. It asks GameplayControl for the circle prefab, colors and level, then
 * derives how many breakable circles and panels to place, a spin speed and a radius. It spawns the
 * segments evenly around its center as children, so the rotation in Update carries them. Each
 * circle reports back through CircleDestroyed. When the count reaches zero the panels are removed,
 * the level is passed and the carousel destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class CarouselBehavior : MonoBehaviour
{
    [Header("Components & Objects")]
    [SerializeField] private Transform _transform;
    [SerializeField] private GameObject circlePrefab;
    [SerializeField] private GameObject panelPrefab;
    [SerializeField] private Mesh[] segmentMeshes;
    [SerializeField] private Mesh[] perfectMeshes;
    [SerializeField] private MeshFilter panelMeshFilter;

    private float radius = 40;
    private float speedBase = 60;

    private int circleAmount;
    private int panelAmount;
    private int allElementsAmount;

    /// <summary>
    /// Holds only panels, so they can be removed together when the last circle breaks.
    /// </summary>
    private List<PanelBehavior> panelList = new List<PanelBehavior>();
    
    private float currentSpeed;

    private float cirX;
    private float cirY;

    private GameplayControl gameplayControl;
    
    // Start is called before the first frame update
    void Start()
    {
        gameplayControl = FindObjectOfType<GameplayControl>();
        InilializeCarousel();
    }

    // Update is called once per frame
    void Update()
    {
        // currentSpeed is in degrees per second around Z.
        _transform.Rotate(0,0, Time.deltaTime * currentSpeed);
    }
    
    /// <summary>
    /// Calling all main functions to initialize this carousel
    /// </summary>
    private void InilializeCarousel()
    {
        // Order matters: the prefab and the element counts must be set before the speed, radius
        // and spawn loop read them.
        GetCurrentCircleModel();
        CalculatedAmountOfElelmentsDependingOnLevel(out circleAmount, out panelAmount, out allElementsAmount);
        CalculateSpeedAndRadius();
        SetUpColors();
        CreateCircles();
    }

    private void GetCurrentCircleModel()
    {
        circlePrefab = gameplayControl.GetCurrentCircleModel();
    }

    private void SetUpColors()
    {
        Color circleColor = gameplayControl.GetCurrentCircleMaterial().color;
        Color perfectColor = gameplayControl.GetCurrentPerfectMaterial().color;
        Color panelColor = gameplayControl.GetCurrentPanelMaterial().color;

        // Writes vertex colors into the mesh assets themselves, so every object sharing these
        // meshes shows the new color.
        foreach (var item in segmentMeshes)
        {
            var colorArray = new Color[item.vertices.Length];
            
            for (int i = 0; i < colorArray.Length; i++)
            {
                colorArray[i] = circleColor;
            }

            item.colors = colorArray;
        }
        
        foreach (var item in perfectMeshes)
        {
            var colorArray = new Color[item.vertices.Length];
            
            for (int i = 0; i < colorArray.Length; i++)
            {
                colorArray[i] = perfectColor;
            }

            item.colors = colorArray;
        }

        Mesh _panelMesh = panelMeshFilter.sharedMesh; 
        
        var panelColorArray = new Color[_panelMesh.vertices.Length];
            
        for (int i = 0; i < panelColorArray.Length; i++)
        {
            panelColorArray[i] = panelColor;
        }

        _panelMesh.colors = panelColorArray;
    }

    /// <summary>
    /// Method that changes amount of elements incide circle by level
    /// </summary>
    /// <param name="circleAmount">amount of passable circles</param>
    /// <param name="panelAmount">amount of panels</param>
    /// <param name="allElementsAmount">summed amount of elements</param>
    public void CalculatedAmountOfElelmentsDependingOnLevel(out int circleAmount, out int panelAmount, out int allElementsAmount)
    {
        int level = gameplayControl.GetLevel();
        int staticLevel = gameplayControl.GetStaticLevel();
        int baseLevel = gameplayControl.GetBaseLevel();

        const int baseCircleValue = 5;
        const int basePanelValue = 1;

        // Below level 50, staticLevel is baseLevel plus one for every ten levels. From 50 on it is
        // fixed at 20, replacing the value read from GetStaticLevel.
        if (level < 50)
        {
            staticLevel = baseLevel + level / 10;
        }
        else
        {
            staticLevel = 20;
        }

        // Integer division: level 3 gives 5 + 6/3 = 7 circles and 1 + 3/2 = 2 panels, 9 in all. At
        // level 60, staticLevel 20 gives 5 + 13 = 18 circles and 11 panels.
        if (level < 15)
        {
            circleAmount = baseCircleValue + level * 2 / 3;
            panelAmount = basePanelValue + level / 2;
        }
        else
        {
            circleAmount = baseCircleValue + staticLevel * 2 / 3;
            panelAmount = basePanelValue + staticLevel / 2;
        }

        allElementsAmount = circleAmount + panelAmount;
    }

    /// <summary>
    /// Calculating rotation speed of the carousel, depending on level
    /// </summary>
    private void CalculateSpeedAndRadius()
    {
        // Level 3 with 7 circles spins at 90 - 14 = 76 degrees per second. Level 60 with 18
        // circles and 29 elements spins at 60 + 29 - 36 = 53.
        if (gameplayControl.level < 10)
        {
            currentSpeed = 90 - circleAmount * 2;
        }
        else
        {
            currentSpeed = speedBase + allElementsAmount - circleAmount * 2;
        }

        // Beyond nine elements the radius grows by 6 per extra element and the center rises by the
        // same amount, so 29 elements give 40 + 120 = 160.
        if (allElementsAmount > 9)
        {
            float radiusIncreaser = (allElementsAmount - 9) * 6;
            _transform.position += Vector3.up * radiusIncreaser;
            radius += radiusIncreaser;
        }
    }

    /// <summary>
    /// Creates all the segments
    /// </summary>
    private void CreateCircles()
    {
        float baseAngle = 360f / allElementsAmount;
        int currentCircleAmountPlannedToPlace = circleAmount;
        int currentPanelAmountPlannedToPlace = panelAmount;
        
        ElementsCreatingCycle(baseAngle, ref currentCircleAmountPlannedToPlace, ref currentPanelAmountPlannedToPlace);
    }
    
    /// <summary>
    /// Spawning elements according to the formula
    /// </summary>
    /// <param name="Angle">angle between segments</param>
    /// <param name="currentCircleAmountPlannedToPlace">amount that changes durint the cycle</param>
    /// <param name="currentPanelAmountPlannedToPlace">amount that changes durint the cycle</param>
    private void ElementsCreatingCycle(float Angle, ref int currentCircleAmountPlannedToPlace, ref int currentPanelAmountPlannedToPlace)
    {
        for (int i = 0; i < allElementsAmount; i++)
        {
            float curretAngle = Angle * i;

            // Subtracting the cosine and sine puts element 0 left of the center and element at 90
            // degrees below it.
            cirX = _transform.position.x - radius * Mathf.Cos(curretAngle * Mathf.Deg2Rad);
            cirY = _transform.position.y - radius * Mathf.Sin(curretAngle * Mathf.Deg2Rad);

            Vector3 segmentPosition = new Vector3(cirX, cirY, _transform.position.z);

            Transform newSegment;
            
            // Each slot favors a circle 70% of the time while circles remain. The fallbacks still
            // place exactly circleAmount circles and panelAmount panels, because the slot count
            // equals their sum.
            if (Random.value < 0.7f && currentCircleAmountPlannedToPlace > 0)
            {
                newSegment = Instantiate(circlePrefab, segmentPosition, Quaternion.identity).GetComponent<Transform>();
                currentCircleAmountPlannedToPlace--;
            }
            else if (currentPanelAmountPlannedToPlace > 0)
            {
                GameObject panelGameobject = Instantiate(panelPrefab, segmentPosition, Quaternion.identity);
                newSegment = panelGameobject.GetComponent<Transform>();
                 
                currentPanelAmountPlannedToPlace--;
                 
                var panelComponent = panelGameobject.GetComponent<PanelBehavior>();
                panelList.Add(panelComponent);
            }
            else
            {
                newSegment = Instantiate(circlePrefab, segmentPosition, Quaternion.identity).GetComponent<Transform>();
                currentCircleAmountPlannedToPlace--;
            }
            
            // Parenting makes the segment turn with the carousel and lets CircleBehavior find it
            // through transform.parent.
            newSegment.parent = _transform;
        }
    }

    public void CircleDestroyed()
    {
        // Counts down from the planned circle total, so each circle must report exactly once.
        circleAmount--;

        if (circleAmount <= 0)
        {
            foreach (var item in panelList)
            {
                item.DestroyPanel();
            }
            gameplayControl.LevelPassed();
            Destroy(gameObject);
        }
    }
}
